/*
 * Names one payment type with an id and a status flag.
 */
namespace GallaNix.Bll.Dto
{
    public class PaymentTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Status { get; set; }
    }
}
