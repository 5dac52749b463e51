/*
 * Describes a user's profile: name parts, contact and emergency contact, gender, birth date and an
 * optional image as base64 text with its extension. FullName builds a display name from Name and
 * Surname.
 */
namespace GallaNix.Bll.Dto
{
    public class UserDto
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public string? Name { get; set; }
        public string? Surname { get; set; }
        public string? Email { get; set; }
        public int GenderId { get; set; }
        public string? GenderName { get; set; }
        public string? MobileNumber { get; set; }
        public string? EmergencyPhone { get; set; }
        public string? EmergencyName { get; set; }
        public string? ImageBase64 { get; set; }
        public string? Extension { get; set; }

        /// <summary>
        /// Nullable, so a profile can have no birth date.
        /// </summary>
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Read-only and virtual; it trims each part and joins them with one space. Name " N " with
        /// Surname "S" gives "N S"; only one part present gives that part trimmed; both null or
        /// empty gives an empty string. A Name of only spaces passes the emptiness check, so with
        /// Surname "S" the result is " S".
        /// </summary>
        public virtual string FullName
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Name) && !string.IsNullOrEmpty(this.Surname))
                {
                    return this.Name.Trim() + ' ' + this.Surname.Trim();
                }
                else if (!string.IsNullOrEmpty(this.Name))
                {
                    return this.Name.Trim();
                }
                else if (!string.IsNullOrEmpty(this.Surname))
                {
                    return this.Surname.Trim();
                }

                return string.Empty;
            }
        }
    }
}
