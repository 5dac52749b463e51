/*
 * Carries a user's image as Base64 text together with its file extension.
 */
namespace GallaNix.Bll.Request
{
    public class SaveUserImageRequest
    {
        public int UserId { get; set; }

        public string? Extension { get; set; }

        public string? Base64 { get; set; }
    }
}
