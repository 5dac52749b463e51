/*
 * Asks for the subscriptions of one member that fall within a start and finish date.
 */
namespace GallaNix.Bll.Request
{
    public class CollectiveUserSubscriptionRequest
    {
        public int MemberId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
    }
}
