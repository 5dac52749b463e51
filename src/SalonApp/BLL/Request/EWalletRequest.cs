/*
 * Wallet entry request with ids, a decimal price, a date and a payment type; an unset Date stays
 * DateTime.MinValue.
 */
using System;
namespace GallaNix.Bll.Request
{
    public class EWalletRequest
    {
        public int Id { get; set; }

        public int UserId { get; set; }

        public int PersonelId { get; set; }

        public decimal Price { get; set; }

        public DateTime Date { get; set; }

        public int PaymentTypeId { get; set; }
    }
}
