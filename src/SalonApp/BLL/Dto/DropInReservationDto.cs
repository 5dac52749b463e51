/*
 * Describes one drop-in session as a user sees it, covering date, time, quota, bookings made,
 * colour, cancellation window, whether payment is needed, and price, plus a message for the
 * caller.
 */
namespace GallaNix.Bll.Dto
{
    public class DropInReservationDto : ICloneable
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Name { get; set; }
        public TimeSpan Time { get; set; }
        public string UserName { get; set; }
        public int Quota { get; set; }
        public int ProcessType { get; set; }
        public string Color { get; set; }
        public int NumberOfReservations { get; set; }
        public bool IsReservation { get; set; }
        public int ReservationCancellationTime { get; set; }
        /// <summary>
        /// The cancellation time and the id of its time type are kept as a pair; the id says how
        /// the number is read.
        /// </summary>
        public int ReservationCancellationTimeTypeId { get; set; }

        public bool IsCancelled { get; set; }
        
        public bool IsPaymentRequired { get; set; }
        public string Message { get; set; }
        public decimal Price { get; set; }
        public string Explanation { get; set; }
        /// <summary>
        /// MemberwiseClone makes a shallow copy; every member here is a value type or an immutable
        /// string, so changing the copy leaves the original as it was.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
