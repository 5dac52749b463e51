/*
 * Identifies an account by email and member id for a password reset.
 */
using GallaNix.BLL.Response;
namespace GallaNix.Bll.Request
{
    public class ForgotPasswordRequest
    {
        public string? Email { get; set; }

        public int MemberId { get; set; }
    }
}
