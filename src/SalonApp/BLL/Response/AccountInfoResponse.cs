/*
 * Returns private lesson and subscription data both as single items and as lists. ResultStatus
 * defaults to true, and every payload property may be null.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class AccountInfoResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public PrivateLessonDto? PrivateLessonDto { get; set; }

        public List<PrivateLessonDto>? PrivateLessonList { get; set; }

        public UserSubscriptionDto? UserSubscriptionDto { get; set; }

        public List<UserSubscriptionDto>? UserSubscriptionList { get; set; }
    }
}
