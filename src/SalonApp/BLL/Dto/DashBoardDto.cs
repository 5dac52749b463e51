/*
 * Groups the counters shown on a dashboard: new members, subscription warnings, debits, active
 * subscriptions and private lessons, reservations, suspensions, messages, activities and new
 * subscriptions.
 */
namespace GallaNix.Bll.Dto
{
    /// <summary>
    /// Only holds numbers: each count is filled in elsewhere and defaults to zero.
    /// </summary>
    public class DashBoardDto
    {        
        public int NewMemberCountId { get; set; }
        
        public int SubscriptionWarningCount { get; set; }

        public int DebitCount { get; set; }

        public int ActiveSubscriptionUserCount { get; set; }

        public int ActivePrivateLessonUserCount { get; set; }

        public int ConfirmedRezervationCount { get; set; }
        public int CanceledRezervationCount { get; set; }

        public int SuspendUserCount { get; set; }

        public int NewMessageCount { get; set; }
        public int NewActivityCount { get; set; }
        public int ContourEndWarning { get; set; }
        public int NewSubscriptionCount { get; set; }
    }
}
