/*
 * Wallet entries as a list or a single item, plus payment types. ResultStatus starts true, and the
 * payload properties start null.
 */
using GallaNix.Bll.Dto;
namespace GallaNix.BLL.Response
{
    public class EWalletResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public List<EWalletDto>? EWalletDtoList { get; set; }

        public EWalletDto? EWalletDto { get; set; }

        public List<PaymentTypeDto>? PaymentTypeList { get; set; }
    }
}
