/*
 * Wraps one training id, which stays zero when left unset.
 */
namespace GallaNix.Bll.Request
{
    public class ProgramTrainingRequest
    {
        public int Id { get; set; }
    }
}
