/*
 * Body size list with a result flag that defaults to true; the list stays null until set.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class UserBodySizeListResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public List<UserBodySizeDto>? UserBodySizeList { get; set; }
    }
}
