/*
 * Holds the inputs for listing a user's drop-in reservations on a date and for saving one.
 */
namespace GallaNix.Bll.Request
{
    public class DropInReservationListRequest
    {
        public int MemberId { get; set; }
        public int UserId { get; set; }
        public DateTime Date { get; set; }
    }
    /// <summary>
    /// Identifies one drop-in diary entry by DropInDiaryId and passes a ProcessType whose values
    /// are set by the code that handles it.
    /// </summary>
    public class SaveDropInReservationListRequest
    {
        public int MemberId { get; set; }
        public int DropInDiaryId { get; set; }
        public int UserId { get; set; }
        public int ProcessType { get; set; }
        public DateTime Date { get; set; }
    }

}
