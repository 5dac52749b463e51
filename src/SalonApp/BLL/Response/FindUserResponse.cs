/*
 * Holds user profile fields plus a result flag and message. User.Set copies the eight profile
 * fields and leaves ResultStatus and ResultMessage behind. ResultStatus defaults to true, so a
 * newly built instance reads as successful.
 */
namespace GallaNix.BLL.Response
{
    public class FindUserResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public int Id { get; set; }

        public string? Name { get; set; }

        public string? FullName { get; set; }

        public int UserRegistrationTypeId { get; set; }

        public bool UserActivationStatus { get; set; }

        public int UserTypeId { get; set; }

        public bool DoNotShowQuota { get; set; }

        public bool ShowClassAttendees { get; set; }
    }
}
