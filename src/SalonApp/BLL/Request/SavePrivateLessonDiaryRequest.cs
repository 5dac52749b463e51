/*
 * Books one private-lesson session: the lesson, the coach, and the date and time of the session.
 */
namespace GallaNix.Bll.Request
{
    public class SavePrivateLessonDiaryRequest
    {
        public int PrivateLessonId { get; set; }
        public int CoachId { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan Time { get; set; }
    }
}
