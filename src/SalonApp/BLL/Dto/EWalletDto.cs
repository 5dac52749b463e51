/*
 * Records one e-wallet entry for a user, with the amount, the member of staff who handled it, the
 * payment type, a date, a status flag and a note.
 */
namespace GallaNix.Bll.Dto
{
    public class EWalletDto
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Id of the staff member; PersonelName carries the matching display name.
        /// </summary>
        public int PersonelId { get; set; }

        public decimal Price { get; set; }
        
        public string PersonelName { get; set; }
        public DateTime Date { get; set; }
        
        public bool Status { get; set; }
        public int PaymentTypeId { get; set; }
        public string PaymentTypeName { get; set; }
        public string Explanation { get; set; }
    }
}
