/*
 * Selects a user's class reservations under a member for a date, with a status flag.
 */
namespace GallaNix.Bll.Request
{
    public class ReservationListRequest
    {
        public int MemberId { get; set; }
        public int UserId { get; set; }
        public bool Status { get; set; }
        public DateTime Date { get; set; }
    }
}
