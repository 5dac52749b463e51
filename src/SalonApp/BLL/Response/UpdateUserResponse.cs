/*
 * Holds an update result flag, true by default, and a message.
 */
namespace GallaNix.BLL.Response
{
    public class UpdateUserResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }
    }
}
