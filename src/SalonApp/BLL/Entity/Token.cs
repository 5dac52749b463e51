/*
 * Keeps the last token response in a static, process-wide slot.
 */
using GallaNix.BLL.Response;

namespace GallaNix.BLL.Entity
{
    public static class Token
    {
        public static TokenResponse? TokenResponse { get; set; }
    }
}
