/*
 * Holds the inputs for saving a class reservation, an activity reservation, or the order of a
 * class reservation for a user under a member on a date.
 */
namespace GallaNix.Bll.Request
{
    public class SaveReservationRequest
    {
        public int MemberId { get; set; }
        public int ClassDiaryId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// RecordUserId names who makes the entry, which can differ from the UserId being booked.
        /// </summary>
        public int RecordUserId { get; set; }
        public int ProcessType { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// Points at an activity by ActivityId instead of a class diary, and has no record-user field.
    /// </summary>
    public class SaveActivityReservationRequest
    {
        public int MemberId { get; set; }
        public int ActivityId { get; set; }
        public int UserId { get; set; }

        public int ProcessType { get; set; }
        public DateTime Date { get; set; }
    }
    /// <summary>
    /// Has no ProcessType, unlike the two requests above.
    /// </summary>
    public class SaveReservationOrderRequest
    {
        public int MemberId { get; set; }
        public int ClassDiaryId { get; set; }
        public int UserId { get; set; }
        public DateTime Date { get; set; }
    }
}
