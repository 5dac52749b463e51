/*
 * Describes one sale or order taken from a user: the staff member, service type, product, charged
 * Price, paid Payment and payment type, a note, and a link to an e-wallet entry by id.
 */
namespace GallaNix.Bll.Dto
{
    public class OrderDto
    {
        public int Id { get; set; }
        public string PersonelName { get; set; }
        public int UserId { get; set; }
        public int EwalletId { get; set; }
        public int PersonelId { get; set; }
        public string UserName { get; set; }
        public DateTime Date { get; set; }
        public int ServiceTypeId { get; set; }
        public string ServiceTypeName { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// Price and Payment are separate amounts, so a row can show a charge that is only partly
        /// paid.
        /// </summary>
        public decimal Price { get; set; }
        public decimal Payment { get; set; }
        public int PaymentTypeId { get; set; }
        public string PaymentTypeName { get; set; }
        public string Explanation { get; set; }
    }
}
