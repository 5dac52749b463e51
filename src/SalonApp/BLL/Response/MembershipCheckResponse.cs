/*
 * Holds a result flag and message plus two check flags. All three booleans default to true, so an
 * instance that is never set reads true for every check.
 */
namespace GallaNix.BLL.Response
{
    public class MembershipCheckResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public bool CheckPrivateLesson { get; set; } = true;

        public bool CheckUserSubscription { get; set; } = true;
    }
}
