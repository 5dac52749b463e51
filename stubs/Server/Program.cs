// Stand-in for the GallaNix web API (ASP.NET Core minimal API, in memory, seeded at start).
// Listens on http://localhost:5080 unless --urls (or ASPNETCORE_URLS) says otherwise.
// Seeded accounts (gym 80 unless said):
//   uye@gallanix.test      / Uye12345     active member with subscriptions, reservations, messages, measurements…
//   yeni@gallanix.test     / Yeni12345    registered, not yet activated (its activation link is printed at start)
//   yonetim@gallanix.test  / Yonetim123   staff user who receives the members' messages
//   diger@gallanix.test    / Diger12345   member of gym 81 (signing in to gym 80 is refused)
// The console stands in for the mail server: activation links and new passwords are printed there.
using GallaNix.Bll.Request;
using GallaNix.BLL.Response;
using GallaNix.Server;
using static GallaNix.Server.Db;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://localhost:5080");
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();
var db = new Db();

// One POST route per ServiceManager method. All but the open ones need a Bearer token that GetToken issued,
// and a request's UserId and MemberId (when given) must be the signed-in user's.
void Api<T>(string path, Func<T, Account, object> handle, bool open = false) =>
    app.MapPost("/api/" + path, (T request, HttpRequest http) =>
    {
        lock (db)
        {
            var me = db.Authenticate(http.Headers.Authorization.ToString());
            if (me == null && !open) return Results.Json(Fail("Oturum bulunamadı. Lütfen giriş yapınız."), statusCode: 401);
            try
            {
                if (!open && typeof(T).GetProperty("UserId")?.GetValue(request) is int id) Own(me!, id);
                if (!open && typeof(T).GetProperty("MemberId")?.GetValue(request) is int gym && gym != 0 && gym != me!.MemberId) throw new Refused();
                return Results.Json(handle(request, me!));
            }
            catch (Refused e)
            {
                return Results.Json(Fail(e.Message), statusCode: 403);
            }
        }
    });

Api<TokenRequest>("token", (r, _) => db.GetToken(r), open: true);
Api<FindUserRequest>("user/find", (r, me) => db.FindUser(r, me));
Api<ServiceRequest>("time", (r, me) => new QrCodeResponse { ResultMessage = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") });
Api<RefreshFireBaseTokenRequest>("user/firebase-token", (r, me) =>
{
    if (string.IsNullOrWhiteSpace(r.FireBaseToken)) return Fail("Bildirim anahtarı boş olamaz.");
    me.FireBaseToken = r.FireBaseToken;
    return new RefreshFireBaseTokenResponse { ResultMessage = "Bildirim anahtarı kaydedildi." };
});

// Classes, events, drop-ins: the list for the day (or the coming events); saving answers with the refreshed list.
Api<ReservationListRequest>("class/day", (r, me) =>
{
    var list = db.Classes(r.MemberId, r.Date, me);
    return Listed(new ReservationListResponse { ReservationList = list }, list.Count, "Bu güne ait ders bulunmamaktadır.");
});
Api<SaveReservationRequest>("class/save", (r, me) =>
{
    var (ok, message) = db.Save(1, r.MemberId, r.ClassDiaryId, me, r.ProcessType);
    return Status(new ReservationListResponse { ReservationList = db.Classes(r.MemberId, r.Date, me) }, ok, message);
});
Api<ReservationOfTheActivityListRequest>("activity/list", (r, me) =>
{
    var list = db.Activities(r.MemberId, me);
    return Listed(new ReservationOfTheActivityListResponse { ReservationOfTheActivityList = list }, list.Count, "Yaklaşan etkinlik bulunmamaktadır.");
});
Api<SaveActivityReservationRequest>("activity/save", (r, me) =>
{
    var (ok, message) = db.Save(2, r.MemberId, r.ActivityId, me, r.ProcessType);
    return Status(new ReservationOfTheActivityListResponse { ReservationOfTheActivityList = db.Activities(r.MemberId, me) }, ok, message);
});
Api<DropInReservationListRequest>("dropin/day", (r, me) =>
{
    var list = db.DropIns(r.MemberId, r.Date, me);
    return Listed(new DropInReservationListResponse { ReservationList = list }, list.Count, "Bu güne ait drop-in / open mat / seminer bulunmamaktadır.");
});
Api<SaveDropInReservationListRequest>("dropin/save", (r, me) =>
{
    var (ok, message) = db.Save(3, r.MemberId, r.DropInDiaryId, me, r.ProcessType);
    return Status(new DropInReservationListResponse { ReservationList = db.DropIns(r.MemberId, r.Date, me) }, ok, message);
});
Api<ReservationListRequest>("reservation/list", (r, me) => new ReservationListResponse { ClassTrackingReportList = db.MyReservations(me, r.MemberId, r.Status) });

// Training programme and videos.
Api<ProgramTrainingListRequest>("program/day", (r, me) =>
{
    if (!db.HasMembership(me, r.Date)) return Fail("Aktif dönem üyeliğiniz bulunmamaktadır.");
    var list = db.ProgramOfTheDay(me, r.Date);
    return Listed(new ProgramTrainingListResponse { ProgramTrainingDtoList = list }, list.Count, "Bu güne ait antrenman programı bulunmamaktadır.");
});
Api<SaveProgramTrainingHitRequest>("program/hit", (r, me) =>
{
    var p = db.Trainings.FirstOrDefault(x => x.Item.Id == r.ProgramTrainingId && x.UserId == me.Id);
    if (p.Item == null) return Fail("Antrenman bulunamadı.");
    bool may = p.Date <= DateTime.Today && p.Item.Hit == 0;
    if (may) p.Item.Hit++;
    return Status(new ProgramTrainingListResponse { ProgramTrainingDtoList = db.ProgramOfTheDay(me, p.Date) }, may,
        may ? "Antrenman tamamlandı olarak işaretlendi." : p.Item.Hit > 0 ? "Bu antrenman zaten işaretlenmiş." : "İleri tarihli antrenman işaretlenemez.");
});
Api<ProgramTrainingRequest>("program/detail", (r, me) =>
{
    var p = db.Trainings.FirstOrDefault(x => x.Item.Id == r.Id);
    if (p.Item == null) return Fail("Antrenman bulunamadı.");
    Own(me, p.UserId);
    return new ProgramTrainingResponse { ProgramTrainingDto = p.Item };
});
Api<UserVideoListRequest>("user/videos", (r, me) => new UserVideoListResponse { UserVideoList = db.Videos.Where(v => v.UserId == me.Id).Select(v => v.Item).ToList() });

// Messages: Type 3 incoming, 4 outgoing; members write to their gym's staff user.
Api<MessageListRequest>("message/list", (r, me) => r.Type != 3 && r.Type != 4 ? Fail("Geçersiz mesaj tipi.") : new MessageListResponse
{
    MessageList = db.Messages.Where(m => r.Type == 3 ? m.RecipientId == me.Id : m.SenderId == me.Id).OrderByDescending(m => m.Date).Select(db.Named).ToList()
});
Api<MessageRequest>("message/detail", (r, me) =>
{
    var m = db.Messages.FirstOrDefault(x => x.Id == r.Id);
    if (m == null) return Fail("Mesaj bulunamadı.");
    if (m.SenderId != me.Id) Own(me, m.RecipientId);
    return new MessageResponse { MessageDto = db.Named(m) };
});
Api<MessageRequest>("message/read", (r, me) =>
{
    var m = db.Messages.FirstOrDefault(x => x.Id == r.Id);
    if (m == null) return Fail("Mesaj bulunamadı.");
    Own(me, m.RecipientId);
    m.IsRead = true;
    return new ServiceResponse { ResultMessage = "Mesaj okundu olarak işaretlendi." };
});
Api<SaveMessageRequest>("message/save", (r, me) =>
{
    Own(me, r.SenderId);
    if (string.IsNullOrWhiteSpace(r.Subject) || string.IsNullOrWhiteSpace(r.Explanation)) return Fail("Mesaj konusu ve içeriği boş olamaz.");
    var staff = db.Accounts.FirstOrDefault(a => a.MemberId == me.MemberId && a.UserTypeId == 2 && !a.Deleted);
    if (staff == null) return Fail("Mesaj gönderilecek salon yetkilisi bulunamadı.");
    db.Messages.Add(new() { Id = db.NextId(), Date = DateTime.Now, SenderId = me.Id, RecipientId = staff.Id, Subject = r.Subject.Trim(), Explanation = r.Explanation.Trim() });
    return new SaveMessageResponse { ResultMessage = "Mesajınız gönderilmiştir." };
});

// Profile, registration, passwords, membership deletion.
Api<UserInfoRequest>("user/info", (r, me) => new UserInfoResponse { User = db.UserDto(me) });
Api<UpdateUserRequest>("user/update", (r, me) =>
{
    Own(me, r.Id);
    if (PersonError(r.Name, r.Surname, r.Email) is { } error) return Fail(error);
    if (db.Find(r.Email, me.MemberId) is { } other && other != me) return Fail("Bu e-mail adresi başka bir üye tarafından kullanılmaktadır.");
    if (r.Gender < 1 || r.Gender > 3) return Fail("Geçersiz cinsiyet seçimi.");
    if (r.DateOfBirth > DateTime.Today) return Fail("Doğum tarihi ileri bir tarih olamaz.");
    (me.Name, me.Surname, me.Email, me.GenderId) = (r.Name!.Trim(), r.Surname!.Trim(), r.Email!.Trim(), r.Gender);
    (me.Mobile, me.EmergencyName, me.EmergencyPhone, me.DateOfBirth) = (r.MobileNumber, r.EmergencyName, r.EmergencyPhone, r.DateOfBirth);
    return new UpdateUserResponse { ResultMessage = "Bilgileriniz güncellendi." };
});

ServiceResponse SaveImage(Account? a, SaveUserImageRequest r)
{
    if (a == null) return Fail("Bu kullanıcıya resim eklenemez.");
    if (string.IsNullOrEmpty(r.Base64) || !Convert.TryFromBase64String(r.Base64, new byte[r.Base64.Length], out _)) return Fail("Geçersiz resim.");
    (a.ImageBase64, a.Extension) = (r.Base64, r.Extension);
    return new ServiceResponse { ResultMessage = "Resim kaydedildi." };
}
Api<SaveUserImageRequest>("user/image", (r, me) => SaveImage(me, r));
// Open: the photo chosen at registration, for an account not yet activated that has none.
Api<SaveUserImageRequest>("user/register-image", (r, _) => SaveImage(db.Accounts.FirstOrDefault(x => x.Id == r.UserId && !x.Deleted && !x.Activated && x.ImageBase64 == null), r), open: true);

Api<SaveUserRequest>("user/register", (r, _) =>
{
    if (!Gyms.Contains(r.MemberId)) return Fail("Salon bulunamadı.");
    if (PersonError(r.Name, r.Surname, r.Email) is { } error) return Fail(error);
    if (string.IsNullOrEmpty(r.Password) || r.Password.Length < 6) return Fail("Şifreniz en az 6 karakter olmalı.");
    if (db.Find(r.Email, r.MemberId) != null) return Fail("Bu e-mail adresi ile daha önce kayıt olunmuştur.");
    var a = new Account
    {
        Id = db.NextId(), MemberId = r.MemberId, Name = r.Name!.Trim(), Surname = r.Surname!.Trim(), Email = r.Email!.Trim(), Password = r.Password,
        GenderId = r.Gender is >= 1 and <= 3 ? r.Gender : 3, RegistrationTypeId = r.UserRegistrationTypeId, ActivationCode = Guid.NewGuid().ToString("N")
    };
    db.Accounts.Add(a);
    Mail(a, "GallaNix üyelik aktivasyonu", $"Merhaba {a.Name},\nÜyeliğinizi aktive etmek için bağlantıyı açınız:\n{db.BaseUrl}activate/{a.ActivationCode}");
    return new SaveUserResponse { Id = a.Id, ResultMessage = "Kaydınız alınmıştır. Aktivasyon linki e-mail adresinize gönderildi." };
}, open: true);

app.MapGet("/activate/{code}", (string code) =>
{
    lock (db)
    {
        var a = db.Accounts.FirstOrDefault(x => x.ActivationCode == code && !x.Deleted);
        if (a == null) return Results.Content("<p>Geçersiz veya kullanılmış aktivasyon linki.</p>", "text/html; charset=utf-8", statusCode: 404);
        (a.Activated, a.ActivationCode) = (true, null);
        return Results.Content($"<p>Sayın {a.FullName}, üyeliğiniz aktive edildi. Uygulamadan giriş yapabilirsiniz.</p>", "text/html; charset=utf-8");
    }
});

Api<ForgotPasswordRequest>("user/forgot-password", (r, _) =>
{
    var a = db.Find(r.Email, r.MemberId);
    if (a == null) return Fail("Bu e-mail adresine ait üyelik bulunamadı.");
    a.Password = NewPassword();
    Mail(a, "GallaNix yeni şifreniz", $"Merhaba {a.Name},\nYeni şifreniz: {a.Password}\nGiriş yaptıktan sonra Hesabım > Şifremi Değiştir bölümünden değiştirebilirsiniz.");
    return new ForgotPasswordResponse { ResultMessage = "Yeni şifreniz e-mail adresinize gönderilmiştir." };
}, open: true);

Api<ChangePasswordRequest>("user/change-password", (r, me) =>
{
    if (r.OldPassword != me.Password) return Fail("Mevcut şifreniz hatalı.");
    if (string.IsNullOrEmpty(r.NewPassword) || r.NewPassword.Length < 6) return Fail("Yeni şifreniz en az 6 karakter olmalı.");
    me.Password = r.NewPassword;
    return new ChangePasswordResponse { ResultMessage = "Şifreniz değiştirildi." };
});

// Deleting the membership frees the member's coming places and ends its sessions.
Api<UserRequest>("user/delete", (r, me) =>
{
    me.Deleted = true;
    foreach (var b in db.Bookings.Where(b => b.UserId == me.Id && !b.Cancelled && db.Slots.Any(s => s.Id == b.SlotId && s.Start > DateTime.Now))) b.Cancelled = true;
    foreach (var t in db.Tokens.Where(t => t.Value.UserId == me.Id).ToList()) db.Tokens.Remove(t.Key);
    return new ServiceResponse { ResultMessage = "Üyeliğiniz silinmiştir." };
});

// Memberships, e-wallet, current account, measurements, shop.
Api<UserRequest>("account/memberships", (r, me) =>
{
    var subscriptions = db.Subscriptions.Where(x => x.UserId == me.Id).Select(x => x.Item).OrderByDescending(x => x.StartDate).ToList();
    subscriptions.ForEach(x => x.RemainingContour = db.Remaining(me.Id, x));
    return new AccountInfoResponse
    {
        UserSubscriptionList = subscriptions, PrivateLessonList = db.PrivateLessons.Where(x => x.UserId == me.Id).OrderByDescending(x => x.StartDate).ToList()
    };
});
Api<EWalletRequest>("account/ewallet", (r, me) =>
{
    var list = db.EWallet.Where(x => x.UserId == me.Id).OrderByDescending(x => x.Date).ToList();
    return new EWalletResponse { EWalletDtoList = list, EWalletDto = new() { UserId = me.Id, Date = DateTime.Now, Price = list.Sum(x => x.Price), Explanation = "Bakiye", Status = true } };
});
Api<CurrentAccountInfoRequest>("account/current", (r, me) =>
{
    var lines = db.AccountLines.Where(x => x.UserId == me.Id).Select(x => x.Item).OrderBy(x => x.Date).ThenBy(x => x.SortId).ToList();
    return new CurrentAccountInfoResponse { CurrentAccountList = lines, PriceTotal = lines.Sum(x => x.Price), PaymentTotal = lines.Sum(x => x.Payment) };
});
Api<UserBodySizeListRequest>("measurement/body", (r, me) =>
{
    var list = db.BodySizes.Where(x => x.UserId == me.Id && (r.UserBodySizeId == 0 || x.Id == r.UserBodySizeId)).OrderByDescending(x => x.Date).Select(WithBmi).ToList();
    return Status(new UserBodySizeListResponse { UserBodySizeList = list }, list.Count > 0 || r.UserBodySizeId == 0, list.Count > 0 ? null : "Ölçüm bulunamadı.");
});
Api<PhysiotherapistListRequest>("measurement/physiotherapy", (r, me) =>
{
    var list = db.Physiotherapy.Where(x => x.UserId == me.Id && (r.PhysiotherapistId == 0 || x.Id == r.PhysiotherapistId)).OrderByDescending(x => x.Date).ToList();
    return Status(new PhysiotherapistListResponse { PhysiotherapistList = list }, list.Count > 0 || r.PhysiotherapistId == 0, list.Count > 0 ? null : "Ölçüm bulunamadı.");
});
Api<ServiceRequest>("stock/list", (r, me) =>
{
    var list = db.Stock.Where(x => x.MemberId == r.MemberId).OrderBy(x => x.ProductName).ThenBy(x => x.ProductSize).ToList();
    return Listed(new StockListResponse { StockList = list }, list.Count, "Satışta ürün bulunmamaktadır.");
});

db.Seed();
app.Lifetime.ApplicationStarted.Register(() =>
{
    db.BaseUrl = app.Urls.First().TrimEnd('/') + "/";
    Console.WriteLine($"GallaNix API stand-in listening on {db.BaseUrl}  (seed of {DateTime.Today:dd.MM.yyyy})");
    foreach (var a in db.Accounts.Where(a => a.Email.EndsWith("@gallanix.test")))
        Console.WriteLine($"  gym {a.MemberId}  {a.Email,-24} {a.Password,-12} {(a.UserTypeId == 2 ? "staff" : a.Activated ? "member" : "not activated")}  (id {a.Id})");
    foreach (var a in db.Accounts.Where(a => a.ActivationCode != null)) Console.WriteLine($"  activation link for {a.Email}: {db.BaseUrl}activate/{a.ActivationCode}");
});
app.Run();
