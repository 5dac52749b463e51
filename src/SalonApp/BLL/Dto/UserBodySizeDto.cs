/*
 * Records one body-measurement entry for a user on a date: blood pressure and pulse, weight,
 * body-composition values and a set of girth sizes, all as decimals, with a status flag.
 */
namespace GallaNix.Bll.Dto
{
    public class UserBodySizeDto
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public DateTime Date { get; set; }
        public decimal Pulse { get; set; }
        public decimal Length { get; set; }
        public decimal Diastole { get; set; }
        public decimal Systole { get; set; }
        public decimal BMI { get; set; }
        public decimal PercentBodyFat { get; set; }
        public decimal Weight { get; set; }
        public decimal TotalBodyWater { get; set; }
        public decimal MuscleMass { get; set; }
        public decimal Tallow { get; set; }
        public decimal TrunkSize { get; set; }
        public decimal UnderTrunkSize { get; set; }
        public decimal WaistSize { get; set; }
        public decimal AbdomenSize { get; set; }
        public decimal HipSize { get; set; }
        public decimal CalfSize { get; set; }
        /// <summary>
        /// Left and right sizes are kept as separate fields for upper legs, calves and arms, while
        /// CalfSize is a single field on its own.
        /// </summary>
        public decimal LeftUpperLegSize { get; set; }
        public decimal RightUpperLegSize { get; set; }
        public decimal LeftCalfSize { get; set; }
        public decimal RightCalfSize { get; set; }
        public decimal LeftArmSize { get; set; }
        public decimal RightArmSize { get; set; }
        public decimal ShoulderSize { get; set; }
        public decimal AgeOfMetabolism { get; set; }
        public decimal BoneRatio { get; set; }       
        public bool Status { get; set; }

        /// <summary>
        /// Sets BMI to zero when the object is built; every other decimal starts at zero by
        /// default, so a new entry begins with every measurement at zero.
        /// </summary>
        public UserBodySizeDto()
        {
            BMI = (decimal)0.0;
        }
    }
}
