/*
 * Profile update posted by ServiceManager.UpdateUser; Id selects the user, and a null DateOfBirth
 * is written as JSON null.
 */
namespace GallaNix.Bll.Request
{
    public class UpdateUserRequest
    {
        public int Id { get; set; }

        public string? Name { get; set; }

        public string? Surname { get; set; }

        public string? Email { get; set; }

        public string? MobileNumber { get; set; }

        public string? EmergencyName { get; set; }

        public string? EmergencyPhone { get; set; }

        public int Gender { get; set; }

        public DateTime? DateOfBirth { get; set; }
    }
}
