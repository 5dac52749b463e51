/*
 * Holds a single user id and matches UserInfoRequest in shape.
 */
namespace GallaNix.Bll.Request
{
    public class UserRequest
    {
        public int UserId { get; set; }
    }
}
