/*
 * Sends a push notification with the given title and body to one user under a member.
 */
namespace GallaNix.Bll.Request
{
    public class SendNotificationRequest
    {
        public int UserId { get; set; }
        public int MemberId { get; set; }
        public string FireBaseTitle { get; set; }
        public string FireBaseBody { get; set; }
    }
}
