/*
 * Every property is a nullable string, including amount, currency, transaction date and response
 * codes, so any numeric or date parsing is left to callers. Properties use lower camel-case names,
 * unlike the other response classes, and errorMsg and responseMsg are separate fields.
 */
namespace GallaNix.BLL.Response
{
    public class ParatikaResponse
    {
        public string? action { get; set; }

        public string? merchant { get; set; }

        public string? amount { get; set; }

        public string? currency { get; set; }

        public string? apiMerchantId { get; set; }

        public string? paymentSystem { get; set; }

        public string? paymentSystemType { get; set; }

        public string? paymentSystemEftCode { get; set; }

        public string? merchantPaymentId { get; set; }

        public string? pgTranId { get; set; }

        public string? pgTranRefId { get; set; }

        public string? pgOrderId { get; set; }

        public string? pgTranDate { get; set; }

        public string? pgTranReturnCode { get; set; }

        public string? pgTranApprCode { get; set; }

        public string? pgTranTraceAudit { get; set; }

        public string? pgTranSettleId { get; set; }

        public string? responseCode { get; set; }

        public string? responseMsg { get; set; }

        public string? tmxSessionQueryOutput { get; set; }

        public string? errorMsg { get; set; }
    }
}
