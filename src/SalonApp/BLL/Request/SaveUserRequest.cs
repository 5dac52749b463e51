/*
 * Registration payload posted by ServiceManager.SaveUser, which sends it with no bearer token.
 */
namespace GallaNix.Bll.Request
{
    public class SaveUserRequest
    {
        public string? Name { get; set; }

        public string? Surname { get; set; }

        public string? Email { get; set; }

        public string? Password { get; set; }

        public int Gender { get; set; }

        public int UserRegistrationTypeId { get; set; }

        public int MemberId { get; set; }
    }
}
