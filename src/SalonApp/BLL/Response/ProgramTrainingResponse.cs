/*
 * Single training item with a result flag that defaults to true and a message.
 */
using GallaNix.Bll.Dto;
namespace GallaNix.BLL.Response
{
    public class ProgramTrainingResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public ProgramTrainingDto? ProgramTrainingDto { get; set; }
    }
}
