/*
 * Pairs a user id with a Firebase token string for refreshing.
 */
namespace GallaNix.Bll.Request
{
    public class RefreshFireBaseTokenRequest
    {
        public int UserId { get; set; }

        public string? FireBaseToken { get; set; }
    }
}
