/*
 * Models a push-notification send result: overall success and failure flags, a canonical id count,
 * and per-message entries that carry only an error string.
 */
namespace GallaNix.BLL.Response
{
    public class FireBaseResponse
    {
        public string multicast_id { get; set; }

        public bool success { get; set; }

        public bool failure { get; set; }

        public int canonical_ids { get; set; }

        public List<FireBaseMessage>? results { get; set; }
    }

    public class FireBaseMessage
    {
       public string error { get; set; }
    }
}
