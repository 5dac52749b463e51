/*
 * Carries one message between users, with sender and recipient, subject, text, date and a read
 * flag.
 */
namespace GallaNix.Bll.Dto
{
    /// <summary>
    /// The attribute lets serializers that require it, such as binary serialization, accept this
    /// type.
    /// </summary>
    [Serializable]
    public class MessageDto
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public int SenderId { get; set; }
        public string SenderName { get; set; }
        /// <summary>
        /// An array of recipient ids sits beside the single RecipientId and RecipientName, so one
        /// object can hold either a list of targets or one resolved recipient.
        /// </summary>
        public int[] RecipientList { get; set; }
        public int RecipientId { get; set; }
        public string RecipientName { get; set; }
        public string Subject { get; set; }
        public string Explanation { get; set; }
        public bool IsRead { get; set; }
    }
}
