/*
 * Holds only a result flag, true by default, and a nullable message.
 */
namespace GallaNix.BLL.Response
{
    public class QrCodeResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }
    }
}
