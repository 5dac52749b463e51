/*
 * Carries a user id with old and new password strings.
 */
namespace GallaNix.Bll.Request
{
    public class ChangePasswordRequest
    {
        public int UserId { get; set; }

        public string? OldPassword { get; set; }

        public string? NewPassword { get; set; }
    }
}
