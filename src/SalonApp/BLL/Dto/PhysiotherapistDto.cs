/*
 * Records one physiotherapy assessment for a user on a date: a set of yes/no findings and eight
 * integer scores for the limbs.
 */
namespace GallaNix.Bll.Dto
{
    public class PhysiotherapistDto
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Each bool marks whether that finding is present; the names are used as they stand.
        /// </summary>
        public bool IsIliopsoasMuscleShortening { get; set; }
        public bool IsQCepsMuscleShortening { get; set; }
        public bool IsPectoralMuscleShortening { get; set; }
        public bool IsHamstringMuscleShortening { get; set; }
        public bool IsTibialisMuscleShortening { get; set; }
        public bool IsKifoz { get; set; }
        public bool IsHeadAnteriorTilt { get; set; }
        public bool IsLumbalEkstansorMuscleShortening { get; set; }
        public bool IsShoulderJointRangeOfMotion { get; set; }
        public bool IsLumbalLordoz { get; set; }
        /// <summary>
        /// The eight Ekstremite values cover each combination of Upper/Lower, Distal/Proksimal and
        /// Right/Left, one integer each.
        /// </summary>
        public int UpperEkstremiteDistalRight { get; set; }
        public int UpperEkstremiteDistalLeft { get; set; }
        public int UpperEkstremiteProksimalRight { get; set; }
        public int UpperEkstremiteProksimalLeft { get; set; }
        public int LowerEkstremiteDistalRight { get; set; }
        public int LowerEkstremiteDistalLeft { get; set; }
        public int LowerEkstremiteProksimalRight { get; set; }
        public int LowerEkstremiteProksimalLeft { get; set; }
        /// <summary>
        /// A flag kept with the record, as on several other DTOs.
        /// </summary>
        public bool Status { get; set; }
    }
}
