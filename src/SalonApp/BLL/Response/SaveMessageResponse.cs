/*
 * Holds a result flag that defaults to true and an optional message.
 */
namespace GallaNix.BLL.Response
{
    public class SaveMessageResponse
    { 
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }
    }
}
