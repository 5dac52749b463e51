/*
 * One message plus a user list; ResultStatus starts true, and the payloads stay null until set.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class MessageResponse
    {
        public bool ResultStatus { get; set; } = true;

        public List<UserDto>? UserList { get; set; }

        public MessageDto? MessageDto { get; set; }

        public string? ResultMessage { get; set; }
    }
}
