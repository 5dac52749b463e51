/*
 * Carries one private-lesson package: its dates and time, the lesson count as Contour and
 * RemainingContour, price, discount and payment, and the coach with the coach's own price and
 * payment type. DataAnnotations attributes check Payment when the object is validated.
 */
using System.ComponentModel.DataAnnotations;

namespace GallaNix.Bll.Dto
{
    [Serializable]
    public class PrivateLessonDto
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime FinishDate { get; set; }
        public TimeSpan Time { get; set; }
        public int Contour { get; set; }
        /// <summary>
        /// Starts from Contour and is counted down elsewhere; nothing here keeps it at or below
        /// Contour.
        /// </summary>
        public int RemainingContour { get; set; }
        public string Name { get; set; }
        public string CoachName { get; set; }
        public string Explanation { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Currency is a display hint; the pattern accepts digits with one optional dot or comma
        /// fraction, so 150 and 150,50 pass while -5 or 1.000,50 fail.
        /// </summary>
        [DataType(DataType.Currency)]
        [RegularExpression(@"^[0-9]+([.,][0-9]+)?$", ErrorMessage = "Payment is numeric")]
        public decimal Payment { get; set; }
        public decimal Discount { get; set; }
        public int PaymentTypeId { get; set; }
        public string PaymentTypeName { get; set; }
        public int CoachId { get; set; }
        /// <summary>
        /// The coach's share is kept apart from the customer's Price, with its own payment type id.
        /// </summary>
        public decimal CoachPrice { get; set; }
        public int CoachPaymentTypeId { get; set; }
        public int TypeOfExpenseId { get; set; }

        public int UserId { get; set; }

    }
}
