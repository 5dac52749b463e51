/*
 * Selects a user's activity reservations under a member for a date.
 */
namespace GallaNix.Bll.Request
{
    public class ReservationOfTheActivityListRequest
    {
        public int MemberId { get; set; }
        public int UserId { get; set; }

        public DateTime Date { get; set; }
    }
}
