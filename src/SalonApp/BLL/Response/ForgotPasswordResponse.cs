/*
 * Holds a result flag, true unless cleared, with an optional explanatory message.
 */
namespace GallaNix.BLL.Response
{
    public class ForgotPasswordResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }
    }
}
