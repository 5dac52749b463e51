/*
 * Flattens one attendance record for a class-tracking report: the class, its times and date, the
 * user, the subscription type, a status text and whether the user came.
 */
namespace GallaNix.Bll.Dto
{
    public class ClassTrackingReportDto
    {
        public int Id { get; set; }
        public string ClassName { get; set; }
        /// <summary>
        /// Both times are nullable, so a row can carry a date with no start or finish time.
        /// </summary>
        public TimeSpan? StartTime { get; set; }
        public TimeSpan? FinishTime { get; set; }
        public DateTime Date { get; set; }
        public string FullName { get; set; }
        public string SubscriptionTypeName { get; set; }
        public string Status { get; set; }
        public bool IsCome { get; set; }
    }
    
}
