/*
 * Activity reservation list with a result flag that defaults to true; the list stays null until
 * assigned.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class ReservationOfTheActivityListResponse
    {
        public bool ResultStatus { get; set; } = true;

        public List<ReservationOfTheActivityDto>? ReservationOfTheActivityList { get; set; }

        public string? ResultMessage { get; set; }
    }
}
