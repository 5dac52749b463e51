/*
 * Reservation list plus class tracking report rows. ResultStatus defaults to true, and both lists
 * stay null unless assigned.
 */
using GallaNix.Bll.Dto;

namespace GallaNix.BLL.Response
{
    public class ReservationListResponse
    {
        public bool ResultStatus { get; set; } = true;

        public List<ReservationDto>? ReservationList { get; set; }

        public List<ClassTrackingReportDto>? ClassTrackingReportList { get; set; }

        public string? ResultMessage { get; set; }
    }
}
