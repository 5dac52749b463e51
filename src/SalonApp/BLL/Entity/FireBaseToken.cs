/*
 * Static holder for a Firebase token string, null until assigned.
 */
namespace GallaNix.BLL.Entity
{
    public static class FireBaseToken
    {
        public static string? Token { get; set; }
    }
}
