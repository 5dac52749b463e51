/*
 * Records a training id together with the user and member ids.
 */
namespace GallaNix.Bll.Request
{
    public class SaveProgramTrainingHitRequest
    {
        public int ProgramTrainingId { get; set; }

        public int UserId { get; set; }

        public int MemberId { get; set; }
    }
}
