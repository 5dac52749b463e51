/*
 * Holds a single user plus a result flag that defaults to true and a message.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class UserInfoResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public UserDto? User { get; set; }

    }
}
