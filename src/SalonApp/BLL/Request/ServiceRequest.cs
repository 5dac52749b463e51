/*
 * Carries only a member id, which is zero by default when unset.
 */
namespace GallaNix.Bll.Request
{
    public class ServiceRequest
    {
        public int MemberId { get; set; }
    }
}
