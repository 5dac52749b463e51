/*
 * Has the same email, password and member id shape as FindUserRequest.
 */
namespace GallaNix.Bll.Request
{
    public class TokenRequest
    {
        public string? Email { get; set; }

        public string? Password { get; set; }

        public int MemberId { get; set; }
    }
}
