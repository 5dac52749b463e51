/*
 * Holds payment and price totals plus account rows; unlike its siblings, it has no result flag or
 * message.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class CurrentAccountInfoResponse
    {
        public decimal PaymentTotal { get; set; }

        public decimal PriceTotal { get; set; }

        public List<CurrentAccountDto>? CurrentAccountList { get; set; }
    }
}
