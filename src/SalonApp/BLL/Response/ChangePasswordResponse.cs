/*
 * Holds an outcome flag that defaults to true plus an optional result message.
 */
namespace GallaNix.BLL.Response
{
    public class ChangePasswordResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }
    }
}
