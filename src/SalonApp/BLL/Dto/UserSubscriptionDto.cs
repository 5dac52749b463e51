/*
 * Holds one subscription of a user: start, finish and payment dates, group and subscription type,
 * the lesson count as Contour and RemainingContour, an optional suspension period, price,
 * discount, payment, payment type, coach, and who recorded it.
 */
namespace GallaNix.Bll.Dto
{
    [Serializable]
    public class UserSubscriptionDto
    {
        public int Id { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
        public DateTime PaymentDate { get; set; }
        public int ProgramSubjectId { get; set; }
        public int Contour { get; set; }
        public int RemainingContour { get; set; }
        public string UserGroupName { get; set; }
        public string SubscriptionTypeName { get; set; }
        /// <summary>
        /// Both suspension dates are nullable; null means no suspension is stored for this
        /// subscription.
        /// </summary>
        public DateTime? SuspendStartDate { get; set; }
        public DateTime? SuspendFinishDate { get; set; }
        public string Explanation { get; set; }
        public decimal Price { get; set; }
        public int UserGroupId { get; set; }
        public int SubscriptionTypeId { get; set; }       
        public decimal Payment { get; set; }
        public decimal Discount { get; set; }
        public int PaymentTypeId { get; set; }
        public string PaymentTypeName { get; set; }
        public int CoachId { get; set; }
        /// <summary>
        /// RecordUserId and RecordUser carry the id and name of the user who entered the record,
        /// kept apart from CoachId.
        /// </summary>
        public int RecordUserId { get; set; }
        public string CoachName { get; set; }
        public string RecordUser { get; set; }
    }
}
