/*
 * Wraps a single message id, which stays zero when unset.
 */
namespace GallaNix.Bll.Request
{
    public class MessageRequest
    {
        public int Id { get; set; }
    }
}
