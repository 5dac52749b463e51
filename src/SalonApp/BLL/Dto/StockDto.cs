/*
 * Describes one stock line: a product with its size and colour, each as an id and a name, purchase
 * and sale prices, how many were stocked and sold, payment type, an image as text with its
 * extension, and a note.
 */
namespace GallaNix.Bll.Dto
{
    public class StockDto
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public int ProductId { get; set; }
        public int ProductColorId { get; set; }
        public int ProductSizeId { get; set; }
        public string ProductSize { get; set; }
        public string ProductName { get; set; }
        public int PaymentTypeId { get; set; }
        public string PaymentTypeName { get; set; }
        public string ProductColor { get; set; }
        public DateTime Date { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// PurchasePrice is what was paid for the stock; Price is kept beside it as a second
        /// amount.
        /// </summary>
        public decimal PurchasePrice { get; set; }
        public string Explanation { get; set; }
        public string Extension { get; set; }
        public string ImageData { get; set; }
        /// <summary>
        /// Count and SoldCount are stored separately; any remaining quantity is worked out
        /// elsewhere.
        /// </summary>
        public int Count { get; set; }
        public int SoldCount { get; set; }
        public int SizeColorInfo { get; set; }
    }
}
