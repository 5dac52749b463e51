/*
 * Holds what a reservation screen needs for one class slot and a separate record for activity
 * reservations. ReservationDto carries the class, coaches, quota, current bookings, booking window
 * and cancellation rules; ReservationOfTheActivityDto carries an activity, its location and
 * booking cutoff together with the user's name and reservation state.
 */
namespace GallaNix.Bll.Dto
{
    public class ReservationDto : ICloneable
    {
        public int Id { get; set; }
        public int MemberTypeId { get; set; }
        public DateTime Date { get; set; }
        public string ClassName { get; set; }
        public int ProgramSubjectId { get; set; }
        public string ProgramSubjectName { get; set; }
        public TimeSpan Time { get; set; }
        public string UserName { get; set; }
        public string HeadCoachName { get; set; }
        public string AssistantCoachName { get; set; }
        public int Quota { get; set; }
        public int ProcessType { get; set; }
        public string Color { get; set; }
        public int NumberOfReservations { get; set; }
        public bool IsReservation { get; set; }
        /// <summary>
        /// Each booking limit is stored as a number, the id of its time type and that type's name;
        /// the type decides how the number is read.
        /// </summary>
        public int BookingStartTime { get; set; }
        public int BookingStartTimeTypeId { get; set; }
        public string BookingStartTimeTypeName { get; set; }
        public int BookingFinishTime { get; set; }
        public int BookingFinishTimeTypeId { get; set; }
        public string BookingFinishTimeTypeName { get; set; }
        public int ReservationCancellationTime { get; set; }
        public int ReservationCancellationTimeTypeId { get; set; }
        public bool IsFreeTime { get; set; }
        public bool IsCancelled { get; set; }
        public string Message { get; set; }
        public int MaxRezervationCount { get; set; }
        public int Contour { get; set; }
        /// <summary>
        /// A flag set for each slot, kept apart from Quota so the value can stay while its display
        /// is controlled.
        /// </summary>
        public bool DoNotShowQuota { get; set; }

        /// <summary>
        /// MemberwiseClone gives a shallow copy; all members are value types or immutable strings,
        /// so edits to the copy do not reach the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Unlike ReservationDto this has no Clone method and stores the booking cutoff as a nullable
    /// date instead of a number with a time type.
    /// </summary>
    public class ReservationOfTheActivityDto
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public string Name { get; set; }
        public DateTime? BookingFinishDate { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan Time { get; set; }
        public int Quota { get; set; }
        public string Locations { get; set; }
        public string HeadCoachName { get; set; }
        public string FullName { get; set; }
        public string Explanation { get; set; }
        public string Message { get; set; }
        public int NumberOfReservations { get; set; }
        public bool IsReservation { get; set; }
        public int ProcessType { get; set; }
    }
}
