/*
 * Asks by member id alone and holds no other field.
 */
namespace GallaNix.Bll.Request
{
    public class UserAgreementTextRequest
    {
        public int MemberId { get; set; }
    }
}
