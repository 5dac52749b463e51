/*
 * Sends every API call as a JSON POST to one base address and returns each outcome, good or bad,
 * as an object of the requested type. Post serializes the request by its runtime type and adds a
 * bearer header when a token is given. It then blocks until the reply arrives and deserializes a
 * successful body. A 401, a 403, any other non-success code, a bad body and a thrown error each
 * become a fixed Turkish message, built into a fresh object by Fail.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using GallaNix.BLL.Response;

namespace GallaNix.BLL.Helper
{
    public static class ApiHelper
    {
        /// <summary>
        /// An unset GALLANIX_API_URL falls back to the local default. Trimming and then appending
        /// leaves exactly one trailing slash, so a value ending in "/api//" becomes ".../api/".
        /// Relative paths such as "api/token" then resolve under that segment instead of replacing
        /// it.
        /// </summary>
        public static readonly string BaseAddress = (Environment.GetEnvironmentVariable("GALLANIX_API_URL") ?? "http://localhost:5080/").TrimEnd('/') + "/";

        /// <summary>
        /// One client is shared by all calls for the whole process. A request with no reply within
        /// 30 seconds throws, and the general catch below turns that into the connection-failure
        /// message.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { BaseAddress = new Uri(BaseAddress), Timeout = TimeSpan.FromSeconds(30) };

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

        public static T Post<T>(string path, object request, TokenResponse? token = null) where T : new()
        {
            try
            {
                // A null request throws at GetType here, which also ends as the connection-failure
                // message.
                using var message = new HttpRequestMessage(HttpMethod.Post, path)
                {
                    Content = new StringContent(JsonSerializer.Serialize(request, request.GetType(), options), Encoding.UTF8, "application/json")
                };

                if (token != null)
                {
                    message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.access_token);
                }

                // Blocks the calling thread until the reply comes. Running SendAsync through
                // Task.Run keeps its continuation off the caller's synchronization context, so the
                // wait does not deadlock a UI thread.
                using var response = Task.Run(() => client.SendAsync(message)).GetAwaiter().GetResult();

                // Status codes are checked before the body is read, so a 401 or 403 gives the
                // fixed text whatever the server sent.
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    return Fail<T>("Oturumunuz sona ermiştir. Lütfen tekrar giriş yapınız.");
                }

                if (response.StatusCode == HttpStatusCode.Forbidden)
                {
                    return Fail<T>("Bu işlem için yetkiniz bulunmamaktadır.");
                }

                if (!response.IsSuccessStatusCode)
                {
                    // The numeric code goes into the text; a 500 reply, for example, yields
                    // "...(500)...".
                    return Fail<T>("Sunucu hatası oluştu (" + (int)response.StatusCode + "). Lütfen daha sonra tekrar deneyiniz.");
                }

                using var stream = response.Content.ReadAsStream();

                // A body that is the JSON literal null deserializes to null and gets the same
                // invalid-response text that malformed JSON gets in the catch below.
                return JsonSerializer.Deserialize<T>(stream, options) ?? Fail<T>("Sunucudan geçersiz cevap alındı.");
            }
            catch (JsonException)
            {
                return Fail<T>("Sunucudan geçersiz cevap alındı.");
            }
            catch (Exception)
            {
                return Fail<T>("Sunucuya bağlanılamadı. Lütfen internet bağlantınızı kontrol ediniz.");
            }
        }

        /// <summary>
        /// Creates a blank T and sets its ResultStatus to false and its ResultMessage to the text,
        /// looking both up by name. A T without one of them keeps that member's default, and a
        /// property of another type makes SetValue throw.
        /// </summary>
        public static T Fail<T>(string message) where T : new()
        {
            var result = new T();
            typeof(T).GetProperty("ResultStatus")?.SetValue(result, false);
            typeof(T).GetProperty("ResultMessage")?.SetValue(result, message);
            return result;
        }
    }
}
