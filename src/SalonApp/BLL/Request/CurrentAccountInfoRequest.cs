/*
 * Names a target user plus the requester's user, member and type ids; unset ids stay zero.
 */
namespace GallaNix.Bll.Request
{
    public class CurrentAccountInfoRequest
    {
        public int UserId { get; set; } 

        public int RequestUserId { get; set; }

        public int RequestUserTypeId { get; set; }

        public int RequestMemberId { get; set; }

        public int RequestMemberTypeId { get; set; }
    }
}
