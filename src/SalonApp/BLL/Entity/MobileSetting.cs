/*
 * Holds the app-wide theme as static state. Set looks up a colour theme by id through
 * MemberSetting, parses its five hex strings into Color values and assigns a fixed set of image
 * file names. Only the colours depend on the id, and every path is the same for all ids. Readers
 * see default values until Set has run, and each later call overwrites every property.
 */
using Microsoft.Maui.Graphics;
namespace GallaNix.BLL.Entity
{
    public static class MobileSetting
    {
        public static Color BgColor { get; set; }

        public static Color HeColor { get; set; }

        public static Color HeTextColor { get; set; }

        public static Color BtnColor { get; set; }

        public static Color BtnTextColor { get; set; }

        /// <summary>
        /// Image paths are plain file names and are filled only by Set.
        /// </summary>
        public static string? BgPath { get; set; }

        public static string? MainBgPath { get; set; }

        public static string? LgPath { get; set; }

        public static string? LoginLgPath { get; set; }

        public static string? SifreLgPath { get; set; }

        public static string? LogoMini { get; set; }

        public static string? KayitolLgPath { get; set; }

        public static string? HeaderLgPath { get; set; }

        public static string? KayitOlHeaderPath { get; set; }

        public static string? SalonGirisIconPath { get; set; }

        public static string? LogoutIconPath { get; set; }

        public static string? DersRezIconPath { get; set; }

        public static string? EtkinlikIconPath { get; set; }

        public static string? TekDersIconPath { get; set; }

        public static string? ProgramIconPath { get; set; }

        public static string? HesabimIconPath { get; set; }

        public static string? MesajIconPath { get; set; }

        public static string? ShopIconPath { get; set; }

        public static string? GenelOlcumIconPath { get; set; }

        public static string? TlIconPath { get; set; }

        public static string? EcuzdanIconPath { get; set; }

        public static string? UyeliklerimIconPath { get; set; }

        public static string? DropInIconPath { get; set; }

        public static string? OlcumlerimIconPath { get; set; }

        public static string? KisiselIconPath { get; set; }

        public static string? FizyoterapiIconPath { get; set; }

        public static string? BeyazSifreLgPath { get; set; }

        public static string? KirmiziSifreLgPath { get; set; }

        public static string? HizmetlerimizIconPath { get; set; }

        public static string? LeftSiyahIconPath { get; set; }

        /// <summary>
        /// Creates a throwaway MemberSetting only to reach GetMemberSetting; unknown ids get the Id
        /// 1 theme, so Set(27) produces the same colours as Set(1).
        /// </summary>
        public static void Set(int id)
        {
            MemberSetting ms = new MemberSetting().GetMemberSetting(id);

            // Color.FromHex parses strings such as #154067. The five colour assignments do not
            // depend on each other, so their order does not matter.
            BgColor = Color.FromHex(ms.BgColor);

            BtnColor = Color.FromHex(ms.BtnColor);

            HeColor = Color.FromHex(ms.HeColor);

            HeTextColor = Color.FromHex(ms.HeTextColor);

            BtnTextColor = Color.FromHex(ms.BtnTextColor);

            // The file names are constants, so repeated calls reassign identical values here.
            MainBgPath = "mainbackground.jpg";

            BgPath = "background.jpg";

            LgPath = "logo.png";

            LoginLgPath = "loginlogo.png";

            SifreLgPath = "sifrelogo.png";

            BeyazSifreLgPath = "beyazsifrelogo.png";
    
            KirmiziSifreLgPath = "kirmizisifrelogo.png";

            LogoMini = "loginnext.png";

            KayitolLgPath = "logokayit.png";

            HeaderLgPath = "headerlogo.png";

            KayitOlHeaderPath = "kayitolpathlogo.png";

            SalonGirisIconPath = "salongiris.png";

            LogoutIconPath = "logout.png";

            DersRezIconPath = "dersrez.png";

            EtkinlikIconPath = "etkinlik.png";

            TekDersIconPath = "tekders.png";

            ProgramIconPath = "program.png";

            HesabimIconPath = "hesabim.png";

            MesajIconPath = "mesaj.png";

            ShopIconPath = "shop.png";

            GenelOlcumIconPath = "genelolcum.png";

            TlIconPath = "turklirasi.png";

            EcuzdanIconPath = "ecuzdan.png";

            UyeliklerimIconPath = "uyeliklerim.png";

            DropInIconPath = "dropin.png";

            OlcumlerimIconPath = "olcumlerim.png";

            KisiselIconPath = "kisisel.png";

            FizyoterapiIconPath = "fizyoterapi.png";

            HizmetlerimizIconPath = "hizmetlerimiz.png";

            LeftSiyahIconPath = "leftsiyah.png";
        }
    }
}
