/*
 * Message list with a result flag that defaults to true and a message.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class MessageListResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public List<MessageDto>? MessageList { get; set; }
    }
}
