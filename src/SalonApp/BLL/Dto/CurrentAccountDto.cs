/*
 * Holds one line of a current-account statement, with the charged Price and the paid Payment as
 * separate decimals, plus the service, payment type, process name and coach.
 */
namespace GallaNix.Bll.Dto
{
    public class CurrentAccountDto
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Explanation { get; set; }
        public string PaymentTypeName { get; set; }
        public int ServiceTypeId { get; set; }
        public string ServiceTypeName { get; set; }      
        public decimal Price { get; set; }    
        public decimal Payment { get; set; } 
        /// <summary>
        /// Kept as an integer beside Date, so lines can be ordered by something other than the date
        /// alone.
        /// </summary>
        public int SortId { get; set; }
        public string ProcessName { get; set; }
        public int CoachId { get; set; }
    }
}
