/*
 * Asks for trainings by user, member and date; an unset Date is DateTime.MinValue.
 */
using System;
namespace GallaNix.Bll.Request
{
    public class ProgramTrainingListRequest
    {
        public int UserId { get; set; }

        public int MemberId { get; set; }

        public DateTime Date { get; set; }
    }
}
