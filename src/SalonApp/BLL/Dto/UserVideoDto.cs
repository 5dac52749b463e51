/*
 * Holds an Id, an Explanation text and a Url, all settable.
 */
namespace GallaNix.Bll.Dto
{
    public class UserVideoDto
    {
        public int Id { get; set; }
        public string Explanation { get; set; }
        public string Url { get; set; }
    }
}
