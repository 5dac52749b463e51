/*
 * Static class exposing a mutable MemberId field initialised to 80.
 */
namespace GallaNix.BLL.Entity
{
    public static class RaldaLixEnum
    {
        public static int MemberId = 80;

    }
}
