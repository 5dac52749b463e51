/*
 * Holds the signed-in user's profile as static, process-wide state. Set copies the profile fields
 * of a FindUserResponse into it, and the values persist until the next Set call.
 */
using GallaNix.BLL.Response;

namespace GallaNix.BLL.Entity
{
    public static class User
    {
        public static int Id { get; set; }

        public static string? Name { get; set; }

        public static string? FullName { get; set; }

        public static bool ShowClassAttendees { get; set; }

        public static int UserRegistrationTypeId { get; set; }

        public static int UserTypeId { get; set; }

        public static bool UserActivationStatus { get; set; }

        public static bool DoNotShowQuota { get; set; }

        /// <summary>
        /// Overwrites all eight properties from the response without copying ResultStatus or
        /// ResultMessage. A null argument throws NullReferenceException on the first assignment.
        /// </summary>
        public static void Set(FindUserResponse findUserResponse)
        {
            User.Id = findUserResponse.Id;
            User.Name = findUserResponse.Name;
            User.FullName = findUserResponse.FullName;
            User.ShowClassAttendees = findUserResponse.ShowClassAttendees;
            User.UserRegistrationTypeId = findUserResponse.UserRegistrationTypeId;
            User.UserActivationStatus = findUserResponse.UserActivationStatus;
            User.UserTypeId = findUserResponse.UserTypeId;
            User.DoNotShowQuota = findUserResponse.DoNotShowQuota;
        }
    }
}
