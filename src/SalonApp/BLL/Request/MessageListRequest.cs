/*
 * Selects a user's messages under a member, with Type as an integer filter.
 */
namespace GallaNix.Bll.Request
{
    public class MessageListRequest
    {
        public int MemberId { get; set; }
        public int UserId { get; set; }
        public int Type { get; set; }
    }
}
