/*
 * Physiotherapist list with a result flag that defaults to true and a nullable message.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class PhysiotherapistListResponse
    {
        public bool ResultStatus { get; set; } = true;

        public string? ResultMessage { get; set; }

        public List<PhysiotherapistDto>? PhysiotherapistList { get; set; }
    }
}
