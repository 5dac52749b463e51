/*
 * Links one training video to a program and a training subject, with a video id string, a hit
 * count, a note and an optional image.
 */
namespace GallaNix.Bll.Dto
{
    public class ProgramTrainingDto
    {
        public int Id { get; set; }
        public int ProgramId { get; set; }
        public string ProgramName { get; set; }
        public string TrainingSubjectName { get; set; }
        public int TrainingVideoId { get; set; }
        public string VideoId { get; set; }
        public int Hit { get; set; }
        public string TrainingVideoName { get; set; }
        public string Explanation { get; set; }
        /// <summary>
        /// Starts as true on every new object unless a caller sets it.
        /// </summary>
        public bool HitStatus { get; set; } = true;
        /// <summary>
        /// Nullable, together with Extension, so a training row can come without an image.
        /// </summary>
        public string? ImageData { get; set; }
        public string? Extension { get; set; }

    }
}
