/*
 * Looks up a user's body-size entries, optionally by entry id.
 */
namespace GallaNix.Bll.Request
{
    public class UserBodySizeListRequest
    {
        public int UserId { get; set; }
        public int UserBodySizeId { get; set; }
    }

}
