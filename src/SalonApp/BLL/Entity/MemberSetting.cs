/*
 * Supplies colour themes keyed by id from a hard-coded table and resolves one id to a theme.
 * GetAll rebuilds the whole table on every call, and GetMemberSetting searches that fresh list by
 * Id, falling back to the Id 1 row when the id is absent. Each theme stores five colours as
 * #rrggbb strings, which MobileSetting.Set parses into Color values.
 */
namespace GallaNix.BLL.Entity
{
    /// <summary>
    /// Instances play two roles: a row of the theme table and, through a throwaway instance, the
    /// entry point to GetAll and GetMemberSetting, neither of which reads instance state.
    /// </summary>
    public class MemberSetting
    {
        /// <summary>
        /// Lookup key; ids in the table are neither contiguous nor sorted, and none repeats.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Colours are kept as hex strings and are only parsed when MobileSetting.Set reads them.
        /// </summary>
        public string? BgColor { get; set; }

        public string? BtnColor { get; set; }

        public string? HeColor { get; set; }

        public string? HeTextColor { get; set; }

        public string? BtnTextColor { get; set; }

        /// <summary>
        /// Builds a new list of 49 themes on each call, so changes a caller makes to returned items
        /// never reach later calls.
        /// </summary>
        public List<MemberSetting> GetAll()
        {
            // Rows are out of Id order, for example 33 follows 36 and 52 precedes 49; order does
            // not matter because lookups match on Id. Several rows share identical colours under
            // distinct ids, such as 1 and 26, 21 and 24, 30 and 57, and 85 and 86.
            var list = new List<MemberSetting>()
            {
                new MemberSetting(){ Id=1,BgColor="#154067",HeColor="#35699a",HeTextColor="#ffffff",BtnColor="#154067",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=21,BgColor="#113f67",HeColor="#113f67",HeTextColor="#000000",BtnColor="#34699a",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=22,BgColor="#000000",HeColor="#afafaf",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=23,BgColor="#113f67",HeColor="#35699a",HeTextColor="#000000",BtnColor="#34699a",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=24,BgColor="#113f67",HeColor="#113f67",HeTextColor="#000000",BtnColor="#34699a",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=25,BgColor="#000000",HeColor="#53ebee",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#53ebee"},
                new MemberSetting(){ Id=26,BgColor="#154067",HeColor="#35699a",HeTextColor="#ffffff",BtnColor="#154067",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=28,BgColor="#24528e",HeColor="#883839",HeTextColor="#ffffff",BtnColor="#24528e",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=29,BgColor="#bd0505",HeColor="#e3e3e3",HeTextColor="#bd0505",BtnColor="#e3e3e3",BtnTextColor="#bd0505"},
                new MemberSetting(){ Id=30,BgColor="#000000",HeColor="#53ebed",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=31,BgColor="#000000",HeColor="#36A9E0",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=32,BgColor="#000000",HeColor="#f2c338",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=34,BgColor="#000000",HeColor="#e6c300",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=35,BgColor="#647668",HeColor="#fc918b",HeTextColor="#ffffff",BtnColor="#f34f98",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=36,BgColor="#000000",HeColor="#c31a22",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=33,BgColor="#000000",HeColor="#933334",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=37,BgColor="#000000",HeColor="#a58143",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=38,BgColor="#000000",HeColor="#0fa4e5",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=39,BgColor="#000000",HeColor="#e5222a",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=40,BgColor="#3f3a64",HeColor="#ecc5ab",HeTextColor="#3f3a64",BtnColor="#3f3a64",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=41,BgColor="#7451a5",HeColor="#a05596",HeTextColor="#ffffff",BtnColor="#7450a4",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=42,BgColor="#637668",HeColor="#fd908b",HeTextColor="#000000",BtnColor="#637668",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=52,BgColor="#000000",HeColor="#404f24",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=49,BgColor="#7F35B2",HeColor="#FBE122",HeTextColor="#000000",BtnColor="#7F35B2",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=46,BgColor="#000000",HeColor="#545452",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=45,BgColor="#000000",HeColor="#5a5a5a",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=54,BgColor="#111119",HeColor="#F06543",HeTextColor="#ffffff",BtnColor="#111119",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=56,BgColor="#000000",HeColor="#f36c21",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=57,BgColor="#000000",HeColor="#53ebed",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=58,BgColor="#000000",HeColor="#de2a1b",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=60,BgColor="#000000",HeColor="#0f75bd",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=61,BgColor="#000000",HeColor="#de5626",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=63,BgColor="#000000",HeColor="#ffed00",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=64,BgColor="#000000",HeColor="#70c6b6",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=66,BgColor="#000000",HeColor="#ffb901",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=68,BgColor="#000000",HeColor="#ef7f1a",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=72,BgColor="#000000",HeColor="#fff200",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=74,BgColor="#383838",HeColor="#ad9860",HeTextColor="#ffffff",BtnColor="#383838",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=75,BgColor="#000000",HeColor="#e30513",HeTextColor="#ffffff",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=76,BgColor="#faace0",HeColor="#f3ec18",HeTextColor="#000000",BtnColor="#faace0",BtnTextColor="#000000"},
                new MemberSetting(){ Id=77,BgColor="#2b06c8",HeColor="#191919",HeTextColor="#ffffff",BtnColor="#2b06c8",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=79,BgColor="#87a98e",HeColor="#000000",HeTextColor="#ffffff",BtnColor="#87a98e",BtnTextColor="#000000"},
                new MemberSetting(){ Id=80,BgColor="#000000",HeColor="#e73742",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=81,BgColor="#000000",HeColor="#e5e5e5",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=82,BgColor="#1d1d1b",HeColor="#f9c000",HeTextColor="#1d1d1b",BtnColor="#1d1d1b",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=83,BgColor="#000000",HeColor="#ffea91",HeTextColor="#000000",BtnColor="#000000",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=84,BgColor="#1c1b17",HeColor="#fdd201",HeTextColor="#1c1b17",BtnColor="#1c1b17",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=85,BgColor="#2c2e35",HeColor="#ff2e17",HeTextColor="#2c2e35",BtnColor="#2c2e35",BtnTextColor="#ffffff"},
                new MemberSetting(){ Id=86,BgColor="#2c2e35",HeColor="#ff2e17",HeTextColor="#2c2e35",BtnColor="#2c2e35",BtnTextColor="#ffffff"},
            };

            return list;
        }

        /// <summary>
        /// Resolves an id to a theme: id 80 returns the Id 80 row, while id 27, which is absent,
        /// returns the Id 1 row. Each call runs GetAll, so every lookup allocates the full table.
        /// </summary>
        public MemberSetting GetMemberSetting(int id)
        {
            var source = GetAll();

            // List.Find returns the first match or null; ids are unique now, but a repeated Id
            // would hide every later row with that Id.
            var item = source.Find(p => p.Id == id);

            // Any id missing from the table, including 0 or negative values, takes the Id 1
            // default theme.
            if (item == null)
            {
                // Depends on a row with Id 1 staying in the table; without it, unknown ids would
                // yield null here.
                item = source.Find(p => p.Id == 1);
            }

            return item;
        }
    }
}
