/*
 * Filters users by member id and user type id.
 */
namespace GallaNix.Bll.Request
{
    public class UserListRequest
    {
        public int MemberId { get; set; }

        public int UserTypeId { get; set; }
    }
}
