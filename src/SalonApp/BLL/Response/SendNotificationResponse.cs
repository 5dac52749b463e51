/*
 * Holds a notification result flag, true by default, and a message.
 */
namespace GallaNix.BLL.Response
{
    public class SendNotificationResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }
    }
}
