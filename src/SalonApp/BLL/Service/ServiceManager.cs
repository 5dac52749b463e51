/*
 * Maps each app operation to one API path and passes it to ApiHelper.Post. Every method therefore
 * blocks its caller until the reply arrives. HTTP, parsing and connection failures come back as a
 * returned object built by ApiHelper.Fail, not as an exception. Most calls need the TokenResponse
 * from GetToken for the bearer header. GetToken, SaveUser, SaveNewUserImage and ForgotPassword go
 * out without one. A few methods build their request from a bare id, and GetTime reduces its reply
 * to a string.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Helper;
using GallaNix.BLL.Response;

namespace GallaNix.BLL.Service
{
    public static class ServiceManager
    {
        /// <summary>
        /// Sent without a bearer header. The TokenResponse returned is what the token-taking
        /// methods below expect, and a failure still returns an object built by ApiHelper.Fail, not
        /// null.
        /// </summary>
        public static TokenResponse GetToken(TokenRequest request)
        {
            return ApiHelper.Post<TokenResponse>("api/token", request);
        }

        public static FindUserResponse FindUser(FindUserRequest request, TokenResponse token)
        {
            return ApiHelper.Post<FindUserResponse>("api/user/find", request, token);
        }

        public static RefreshFireBaseTokenResponse RefreshFireBaseToken(RefreshFireBaseTokenRequest request, TokenResponse token)
        {
            return ApiHelper.Post<RefreshFireBaseTokenResponse>("api/user/firebase-token", request, token);
        }

        /// <summary>
        /// Posts an empty JSON object and reads the reply as a QrCodeResponse, keeping only its
        /// ResultMessage. Success gives that text, or an empty string if it is null. Any failure
        /// also gives an empty string, so the caller never sees the error text.
        /// </summary>
        public static string GetTime(TokenResponse token)
        {
            var response = ApiHelper.Post<QrCodeResponse>("api/time", new { }, token);
            return response.ResultStatus ? response.ResultMessage ?? string.Empty : string.Empty;
        }

        /// <summary>
        /// Takes the same request type as GetRezervationList but posts to the day path;
        /// DersRezervasyonView fills in MemberId, UserId and the picked date.
        /// </summary>
        public static ReservationListResponse GetReservationOfTheDay(ReservationListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ReservationListResponse>("api/class/day", request, token);
        }

        /// <summary>
        /// Returns the list response type so the caller can rebind the updated list from the reply.
        /// DersRezervasyonView passes ProcessType 1 from its save button and 2 from its cancel
        /// button.
        /// </summary>
        public static ReservationListResponse SaveReservation(SaveReservationRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ReservationListResponse>("api/class/save", request, token);
        }

        public static ReservationOfTheActivityListResponse GetReservationOfTheActivity(ReservationOfTheActivityListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ReservationOfTheActivityListResponse>("api/activity/list", request, token);
        }

        /// <summary>
        /// Like SaveReservation, the reply is typed as the activity list, so a caller can refresh
        /// from it.
        /// </summary>
        public static ReservationOfTheActivityListResponse SaveActivityReservation(SaveActivityReservationRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ReservationOfTheActivityListResponse>("api/activity/save", request, token);
        }

        public static DropInReservationListResponse GetDropInReservationOfTheDay(DropInReservationListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<DropInReservationListResponse>("api/dropin/day", request, token);
        }

        /// <summary>
        /// The reply is the day's drop-in list type rather than a single item.
        /// </summary>
        public static DropInReservationListResponse SaveDropInReservation(SaveDropInReservationListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<DropInReservationListResponse>("api/dropin/save", request, token);
        }

        /// <summary>
        /// Same request and reply types as GetReservationOfTheDay, posted to the reservation-list
        /// path instead.
        /// </summary>
        public static ReservationListResponse GetRezervationList(ReservationListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ReservationListResponse>("api/reservation/list", request, token);
        }

        public static ProgramTrainingListResponse GetProgramTrainingOfTheDay(ProgramTrainingListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ProgramTrainingListResponse>("api/program/day", request, token);
        }

        /// <summary>
        /// Recording a hit returns the program list type, not a single training.
        /// </summary>
        public static ProgramTrainingListResponse SaveProgramTrainingHit(SaveProgramTrainingHitRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ProgramTrainingListResponse>("api/program/hit", request, token);
        }

        public static ProgramTrainingResponse ProgramTrainingDetail(ProgramTrainingRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ProgramTrainingResponse>("api/program/detail", request, token);
        }

        public static UserVideoListResponse GetUserVideoList(UserVideoListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<UserVideoListResponse>("api/user/videos", request, token);
        }

        public static MessageListResponse GetMessageList(MessageListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<MessageListResponse>("api/message/list", request, token);
        }

        public static MessageResponse MessageDetail(MessageRequest request, TokenResponse token)
        {
            return ApiHelper.Post<MessageResponse>("api/message/detail", request, token);
        }

        /// <summary>
        /// Wraps the id in a MessageRequest, so the body has only Id set and every other property
        /// at its default.
        /// </summary>
        public static ServiceResponse UpdateReadStatus(int id, TokenResponse token)
        {
            return ApiHelper.Post<ServiceResponse>("api/message/read", new MessageRequest { Id = id }, token);
        }

        public static SaveMessageResponse SaveMessage(SaveMessageRequest request, TokenResponse token)
        {
            return ApiHelper.Post<SaveMessageResponse>("api/message/save", request, token);
        }

        public static UserInfoResponse GetUserInfo(UserInfoRequest request, TokenResponse token)
        {
            return ApiHelper.Post<UserInfoResponse>("api/user/info", request, token);
        }

        public static UpdateUserResponse UpdateUser(UpdateUserRequest request, TokenResponse token)
        {
            return ApiHelper.Post<UpdateUserResponse>("api/user/update", request, token);
        }

        public static ServiceResponse SaveUserImage(SaveUserImageRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ServiceResponse>("api/user/image", request, token);
        }

        /// <summary>
        /// Sent with no token, like SaveNewUserImage and ForgotPassword, so these can be called
        /// before GetToken has produced one.
        /// </summary>
        public static SaveUserResponse SaveUser(SaveUserRequest request)
        {
            return ApiHelper.Post<SaveUserResponse>("api/user/register", request);
        }

        /// <summary>
        /// Same request type as SaveUserImage, but posted to the registration image path without a
        /// bearer header.
        /// </summary>
        public static ServiceResponse SaveNewUserImage(SaveUserImageRequest request)
        {
            return ApiHelper.Post<ServiceResponse>("api/user/register-image", request);
        }

        public static ForgotPasswordResponse ForgotPassword(ForgotPasswordRequest request)
        {
            return ApiHelper.Post<ForgotPasswordResponse>("api/user/forgot-password", request);
        }

        public static ChangePasswordResponse ChangePassword(ChangePasswordRequest request, TokenResponse token)
        {
            return ApiHelper.Post<ChangePasswordResponse>("api/user/change-password", request, token);
        }

        /// <summary>
        /// Builds a UserRequest from the id alone, so only UserId is set in the body.
        /// </summary>
        public static ServiceResponse UserDelete(int id, TokenResponse token)
        {
            return ApiHelper.Post<ServiceResponse>("api/user/delete", new UserRequest { UserId = id }, token);
        }

        /// <summary>
        /// Takes the same UserRequest type that UserDelete builds; UyeliklerimView sets only
        /// UserId.
        /// </summary>
        public static AccountInfoResponse AccountInfo(UserRequest request, TokenResponse token)
        {
            return ApiHelper.Post<AccountInfoResponse>("api/account/memberships", request, token);
        }

        public static EWalletResponse EWalletInfo(EWalletRequest request, TokenResponse token)
        {
            return ApiHelper.Post<EWalletResponse>("api/account/ewallet", request, token);
        }

        public static CurrentAccountInfoResponse CurrentAccountInfo(CurrentAccountInfoRequest request, TokenResponse token)
        {
            return ApiHelper.Post<CurrentAccountInfoResponse>("api/account/current", request, token);
        }

        public static UserBodySizeListResponse GetUserBodySizeList(UserBodySizeListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<UserBodySizeListResponse>("api/measurement/body", request, token);
        }

        public static PhysiotherapistListResponse GetPhysiotherapistList(PhysiotherapistListRequest request, TokenResponse token)
        {
            return ApiHelper.Post<PhysiotherapistListResponse>("api/measurement/physiotherapy", request, token);
        }

        /// <summary>
        /// Takes the base ServiceRequest; ShopView fills only MemberId.
        /// </summary>
        public static StockListResponse GetStockList(ServiceRequest request, TokenResponse token)
        {
            return ApiHelper.Post<StockListResponse>("api/stock/list", request, token);
        }
    }
}
