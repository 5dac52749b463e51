/*
 * Holds a result flag, an optional message and the saved record's Id, which is zero when unset.
 */
namespace GallaNix.BLL.Response
{
    public class SaveUserResponse
    {
        public bool ResultStatus { get; set; } = true;

        public int Id { get; set; }

        public string? ResultMessage { get; set; }
    }
}
