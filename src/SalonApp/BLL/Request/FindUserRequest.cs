/*
 * Looks up a user by email, password and member id; both strings may be null.
 */
namespace GallaNix.Bll.Request
{
    public class FindUserRequest
    {
        public string? Email { get; set; }

        public string? Password { get; set; }

        public int MemberId { get; set; }
    }
}
