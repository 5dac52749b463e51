/*
 * Training list with a result flag that defaults to true; the list stays null until assigned.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class ProgramTrainingListResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public List<ProgramTrainingDto>? ProgramTrainingDtoList { get; set; }
    }
}
