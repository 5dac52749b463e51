/*
 * Result of a token refresh: a flag that defaults to true and an optional message.
 */
namespace GallaNix.BLL.Response
{
    public class RefreshFireBaseTokenResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }
    }
}
