/*
 * Video list with a result flag that defaults to true; the list stays null until set.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class UserVideoListResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public List<UserVideoDto>? UserVideoList { get; set; }
    }
}
