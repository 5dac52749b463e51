/*
 * Asks for the videos available to one user.
 */
namespace GallaNix.Bll.Request
{
    public class UserVideoListRequest
    {
        public int UserId { get; set; }
    }
}
