/*
 * Holds a result flag, a message and an optional private lesson; the flag starts true.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class ControlPrivateLessonResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public PrivateLessonDto? PrivateLesson { get; set; }
    }
}
