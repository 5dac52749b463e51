/*
 * Holds an access token, its type and its expires_in lifetime, plus a result flag that defaults to
 * true; the class is marked Serializable.
 */
using System;
namespace GallaNix.BLL.Response
{
    [Serializable]
    public class TokenResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public string? access_token { get; set; }

        public int expires_in { get; set; }

        public string? token_type { get; set; }
    }
}
