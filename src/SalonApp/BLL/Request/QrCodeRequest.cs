/*
 * Passes a user id, a date and a date-format string for QR code handling.
 */
namespace GallaNix.Bll.Request
{
    public class QrCodeRequest
    {
        public int UserId { get; set; }
        public DateTime DateTime { get; set; }
        public string StringDateFormat { get; set; }
    }
}
