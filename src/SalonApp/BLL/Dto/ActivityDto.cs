/*
 * Carries one activity's details between the business layer and its callers: its schedule, booking
 * cutoff, quota, current reservation count, head coach and an on/off status.
 */
namespace GallaNix.Bll.Dto
{
    public class ActivityDto
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public string Name { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan Time { get; set; }
        /// <summary>
        /// Nullable, so an activity can have no booking finish date at all.
        /// </summary>
        public DateTime? BookingFinishDate { get; set; }
        public int Quota { get; set; }
        public int NumberOfReservations { get; set; }
        public string Locations { get; set; }
        /// <summary>
        /// Nullable alongside HeadCoachName, so an activity can have no head coach id.
        /// </summary>
        public int? HeadCoachId { get; set; }
        public string HeadCoachName { get; set; }
        public string Explanation { get; set; }
        public bool Status { get; set; }
    }
}
