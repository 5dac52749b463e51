/*
 * Bundles a push-notification title and body with the array of user ids to send them to.
 */
namespace GallaNix.Bll.Dto
{
    public class FireBaseNotificationDto
    {
        public int[] UserList { get; set; }
        public string FireBaseTitle { get; set; }
        public string FireBaseBody { get; set; }
    }
}
