/*
 * Holds one user's row for a drop-in diary: an id, a display name and whether the user came.
 */
namespace GallaNix.Bll.Dto
{
    public class DropInDiaryUserDto
    {
        public int Id { get; set; }
        public string FullName { get; set; }
        public bool IsCome { get; set; }
    }
}
