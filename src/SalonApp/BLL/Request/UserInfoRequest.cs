/*
 * Holds a single user id and matches UserRequest in shape.
 */
namespace GallaNix.Bll.Request
{
    public class UserInfoRequest
    {
        public int UserId { get; set; }
    }
}
