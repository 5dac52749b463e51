/*
 * Holds one user's row for a class diary: an id, a display name, a PunishmenDay count and whether
 * the user came.
 */
namespace GallaNix.Bll.Dto
{
    public class ClassDiaryUserDto
    {
        public int Id { get; set; }
        public string FullName { get; set; }
        public int PunishmenDay { get; set; }
        public bool IsCome { get; set; }
    }
}
