/*
 * Finds physiotherapy records for a user, optionally by record id.
 */
namespace GallaNix.Bll.Request
{
   public   class PhysiotherapistListRequest
    {
        public int UserId { get; set; }
        public int PhysiotherapistId  { get; set; }
    }
}
