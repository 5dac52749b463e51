/*
 * Holds only a result flag that defaults to true and a nullable message.
 */
namespace GallaNix.BLL.Response
{
    public class ServiceResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }
    }
}
