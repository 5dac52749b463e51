/*
 * Body of a message-save call: sender id, subject and text.
 */
namespace GallaNix.Bll.Request
{
    public class SaveMessageRequest
    {
        public int SenderId { get; set; }

        public string? Subject { get; set; }

        public string? Explanation { get; set; }
    }
}
