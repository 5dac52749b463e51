// Stand-in for the GallaNix web API: the in-memory data and the rules the API computes from it.
using System.Security.Cryptography;
using GallaNix.Bll.Dto;
using GallaNix.Bll.Request;
using GallaNix.BLL.Response;

namespace GallaNix.Server
{
    public class Account
    {
        public int Id, MemberId, GenderId = 3, UserTypeId = 1, RegistrationTypeId = 1;
        public string Name = "", Surname = "", Email = "", Password = "";
        public string? Mobile, EmergencyName, EmergencyPhone, ImageBase64, Extension, ActivationCode, FireBaseToken;
        public DateTime? DateOfBirth;
        public bool Activated, Deleted;
        public string FullName => (Name + " " + Surname).Trim();
    }

    // A reservable item: Kind 1 class, 2 event, 3 drop-in / intro lesson.
    public class Slot
    {
        public int Id, Kind, MemberId, Quota, SubjectId, OpenHours, CancelHours = 3, Minutes = 60;
        public string Name = "", Coach = "", Place = "", Explanation = "", Color = "#e73742";
        public DateTime Start;
        public DateTime? BookingFinish;
        public decimal Price;
        public bool Cancelled;
    }

    public class Booking
    {
        public int Id, SlotId, UserId;
        public bool Cancelled;
    }

    public class Refused : Exception
    {
        public Refused() : base("Bu işlem için yetkiniz bulunmamaktadır.") { }
    }

    public partial class Db
    {
        public static readonly int[] Gyms = { 80, 81 };
        public static readonly string[] Subjects = { "", "Fitness", "Reformer Pilates", "Boks" };
        public static readonly string[] KindNames = { "", "Ders", "Etkinlik", "Tanıtım Dersi" };

        public readonly List<Account> Accounts = new();
        public readonly List<Slot> Slots = new();
        public readonly List<Booking> Bookings = new();
        public readonly List<(int UserId, UserSubscriptionDto Item)> Subscriptions = new();
        public readonly List<PrivateLessonDto> PrivateLessons = new();
        public readonly List<(int UserId, CurrentAccountDto Item)> AccountLines = new();
        public readonly List<EWalletDto> EWallet = new();
        public readonly List<UserBodySizeDto> BodySizes = new();
        public readonly List<PhysiotherapistDto> Physiotherapy = new();
        public readonly List<(int UserId, UserVideoDto Item)> Videos = new();
        public readonly List<(int UserId, DateTime Date, ProgramTrainingDto Item)> Trainings = new();
        public readonly List<MessageDto> Messages = new();
        public readonly List<StockDto> Stock = new();
        public readonly Dictionary<string, (int UserId, DateTime Expires)> Tokens = new();
        public string BaseUrl = "http://localhost:5080/";
        private int lastId;

        public int NextId() => ++lastId;

        public static T Status<T>(T result, bool ok, string? message)
        {
            typeof(T).GetProperty("ResultStatus")?.SetValue(result, ok);
            typeof(T).GetProperty("ResultMessage")?.SetValue(result, message);
            return result;
        }

        public static T Listed<T>(T result, int count, string empty) => Status(result, count > 0, count > 0 ? null : empty);

        public static string? PersonError(string? name, string? surname, string? email) =>
            string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(surname) ? "Ad ve soyad boş olamaz."
            : string.IsNullOrWhiteSpace(email) || !email.Contains('@') ? "Geçerli bir e-mail adresi giriniz." : null;

        public static ServiceResponse Fail(string message) => new ServiceResponse { ResultStatus = false, ResultMessage = message };

        public static void Own(Account me, int userId)
        {
            if (me.Id != userId) throw new Refused();
        }

        public static void Mail(Account to, string subject, string body)
        {
            Console.WriteLine($"\n--- E-POSTA ---\nKime : {to.FullName} <{to.Email}>\nKonu : {subject}\n\n{body}\n---------------\n");
        }

        // Accounts and sign-in

        public Account? Find(string? email, int memberId) =>
            Accounts.FirstOrDefault(a => !a.Deleted && a.MemberId == memberId && string.Equals(a.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public Account? Authenticate(string header)
        {
            var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : "";
            if (!Tokens.TryGetValue(token, out var t) || t.Expires < DateTime.Now) return null;
            return Accounts.FirstOrDefault(a => a.Id == t.UserId && !a.Deleted);
        }

        public object GetToken(TokenRequest r)
        {
            var account = Find(r.Email, r.MemberId);
            if (account == null)
            {
                bool elsewhere = Accounts.Any(a => !a.Deleted && string.Equals(a.Email, r.Email?.Trim(), StringComparison.OrdinalIgnoreCase));
                return Fail(elsewhere ? "Bu salona kayıtlı üyeliğiniz bulunmamaktadır." : "Bu e-mail adresine ait üyelik bulunamadı.");
            }
            if (account.Password != r.Password) return Fail("Şifreniz hatalı.");
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
            Tokens[token] = (account.Id, DateTime.Now.AddDays(1));
            return new TokenResponse { access_token = token, expires_in = 86400, token_type = "bearer" };
        }

        public object FindUser(FindUserRequest r, Account me)
        {
            if (Find(r.Email, r.MemberId) != me || r.Password != me.Password) throw new Refused();
            return new FindUserResponse
            {
                Id = me.Id, Name = me.Name, FullName = me.FullName, UserRegistrationTypeId = me.RegistrationTypeId,
                UserActivationStatus = me.Activated, UserTypeId = me.UserTypeId
            };
        }

        public static string NewPassword() =>
            new string(Enumerable.Range(0, 8).Select(_ => "abcdefghjkmnpqrstuvwxyz23456789"[RandomNumberGenerator.GetInt32(31)]).ToArray());

        // Reservations: one rule set for classes, events and drop-ins

        public int Count(Slot s) => Bookings.Count(b => b.SlotId == s.Id && !b.Cancelled);

        public Booking? BookingOf(Slot s, Account u) => Bookings.FirstOrDefault(b => b.SlotId == s.Id && b.UserId == u.Id && !b.Cancelled);

        public int Remaining(int userId, UserSubscriptionDto x) => x.Contour == 0 ? 0 : x.Contour - Bookings.Count(b => b.UserId == userId && !b.Cancelled
            && Slots.Any(s => s.Id == b.SlotId && s.Kind == 1 && !s.Cancelled && s.SubjectId == x.ProgramSubjectId && s.Start.Date >= x.StartDate.Date && s.Start.Date <= x.FinishDate.Date));

        public UserSubscriptionDto? ValidSubscription(Account u, Slot s) => Subscriptions.Where(x => x.UserId == u.Id).Select(x => x.Item)
            .FirstOrDefault(x => x.ProgramSubjectId == s.SubjectId && x.StartDate.Date <= s.Start.Date && s.Start.Date <= x.FinishDate.Date && (x.Contour == 0 || Remaining(u.Id, x) > 0));

        public (int Type, string Message) State(Slot s, Account u)
        {
            var now = DateTime.Now;
            if (s.Cancelled) return (4, $"{s.Name} ({s.Start:dd.MM.yyyy HH:mm}) salon tarafından iptal edilmiştir.");
            if (BookingOf(s, u) != null)
                return now < s.Start.AddHours(-s.CancelHours) ? (2, "Rezervasyonunuz bulunmaktadır.")
                    : (3, s.Start <= now ? "Saati geçmiş rezervasyon iptal edilemez." : $"Başlangıca {s.CancelHours} saatten az kaldığı için rezervasyon iptal edilemez.");
            if (s.Start <= now) return (0, "Bu rezervasyonun saati geçmiştir.");
            if (s.Kind == 1 && ValidSubscription(u, s) == null) return (0, "Bu ders için geçerli üyeliğiniz bulunmamaktadır.");
            if (s.OpenHours > 0 && now < s.Start.AddHours(-s.OpenHours)) return (0, $"Rezervasyonlar {s.Start.AddHours(-s.OpenHours):dd.MM.yyyy HH:mm} tarihinde açılacaktır.");
            if (s.BookingFinish < now) return (0, "Rezervasyon süresi sona ermiştir.");
            if (Count(s) >= s.Quota) return (0, "Kontenjan dolu.");
            return (1, "Rezervasyon yapabilirsiniz.");
        }

        public (bool Ok, string Message) Save(int kind, int memberId, int slotId, Account u, int processType)
        {
            var s = Slots.FirstOrDefault(x => x.Id == slotId && x.Kind == kind && x.MemberId == memberId);
            if (s == null) return (false, "Kayıt bulunamadı.");
            var (type, message) = State(s, u);
            if (processType == 1)
            {
                if (type != 1) return (false, type == 2 || type == 3 ? "Bu rezervasyon zaten yapılmış." : message);
                Bookings.Add(new Booking { Id = NextId(), SlotId = s.Id, UserId = u.Id });
                return (true, $"{s.Name} ({s.Start:dd.MM.yyyy HH:mm}) rezervasyonunuz alınmıştır.");
            }
            if (processType == 2)
            {
                if (type != 2) return (false, type == 3 ? message : "İptal edilecek rezervasyonunuz bulunmamaktadır.");
                BookingOf(s, u)!.Cancelled = true;
                return (true, $"{s.Name} ({s.Start:dd.MM.yyyy HH:mm}) rezervasyonunuz iptal edilmiştir.");
            }
            return (false, "Geçersiz işlem.");
        }

        public IEnumerable<Slot> Day(int kind, int memberId, DateTime date) =>
            Slots.Where(s => s.Kind == kind && s.MemberId == memberId && s.Start.Date == date.Date).OrderBy(s => s.Start);

        public List<ReservationDto> Classes(int memberId, DateTime date, Account u) => Day(1, memberId, date).Select(s =>
        {
            var (type, message) = State(s, u);
            return new ReservationDto
            {
                Id = s.Id, Date = s.Start.Date, Time = s.Start.TimeOfDay, ClassName = s.Name, ProgramSubjectId = s.SubjectId, ProgramSubjectName = Subjects[s.SubjectId],
                HeadCoachName = s.Coach, Quota = s.Quota, NumberOfReservations = Count(s), ProcessType = type, Message = message, Color = s.Color,
                IsReservation = BookingOf(s, u) != null, IsCancelled = s.Cancelled, BookingStartTime = s.OpenHours, ReservationCancellationTime = s.CancelHours,
                Contour = ValidSubscription(u, s) is { Contour: > 0 } x ? Remaining(u.Id, x) : 0
            };
        }).ToList();

        public List<ReservationOfTheActivityDto> Activities(int memberId, Account u) =>
            Slots.Where(s => s.Kind == 2 && s.MemberId == memberId && s.Start.Date >= DateTime.Today).OrderBy(s => s.Start).Select(s =>
            {
                var (type, message) = State(s, u);
                return new ReservationOfTheActivityDto
                {
                    Id = s.Id, MemberId = s.MemberId, Name = s.Name, Date = s.Start.Date, Time = s.Start.TimeOfDay, BookingFinishDate = s.BookingFinish, Quota = s.Quota,
                    NumberOfReservations = Count(s), Locations = s.Place, HeadCoachName = s.Coach, Explanation = s.Explanation, ProcessType = type, Message = message,
                    IsReservation = BookingOf(s, u) != null
                };
            }).ToList();

        public List<DropInReservationDto> DropIns(int memberId, DateTime date, Account u) => Day(3, memberId, date).Select(s =>
        {
            var (type, message) = State(s, u);
            return new DropInReservationDto
            {
                Id = s.Id, Date = s.Start.Date, Time = s.Start.TimeOfDay, Name = s.Name, Quota = s.Quota, NumberOfReservations = Count(s), ProcessType = type, Message = message,
                IsReservation = BookingOf(s, u) != null, IsCancelled = s.Cancelled, ReservationCancellationTime = s.CancelHours, Price = s.Price, IsPaymentRequired = s.Price > 0,
                Explanation = s.Explanation
            };
        }).ToList();

        public List<ClassTrackingReportDto> MyReservations(Account u, int memberId, bool active) =>
            (from b in Bookings
             join s in Slots on b.SlotId equals s.Id
             where b.UserId == u.Id && s.MemberId == memberId && active == (!b.Cancelled && !s.Cancelled)
             orderby s.Start descending
             select new ClassTrackingReportDto
             {
                 Id = b.Id, ClassName = s.Name, Date = s.Start.Date, StartTime = s.Start.TimeOfDay, FinishTime = s.Start.AddMinutes(s.Minutes).TimeOfDay,
                 FullName = s.Coach, SubscriptionTypeName = KindNames[s.Kind], IsCome = active && s.Start < DateTime.Now,
                 Status = b.Cancelled ? "İptal edildi" : s.Cancelled ? "Salon tarafından iptal edildi" : "Aktif"
             }).ToList();

        // Training programme: Hit counts the times it was marked done, HitStatus tells whether it may be marked now.

        public List<ProgramTrainingDto> ProgramOfTheDay(Account u, DateTime date) => Trainings.Where(p => p.UserId == u.Id && p.Date == date.Date).Select(p =>
        {
            p.Item.HitStatus = p.Date <= DateTime.Today && p.Item.Hit == 0;
            return p.Item;
        }).ToList();

        public bool HasMembership(Account u, DateTime date) =>
            Subscriptions.Any(x => x.UserId == u.Id && x.Item.StartDate.Date <= date.Date && date.Date <= x.Item.FinishDate.Date);

        // Messages: names filled from the accounts as they are now.

        public MessageDto Named(MessageDto m)
        {
            m.SenderName = Accounts.FirstOrDefault(a => a.Id == m.SenderId)?.FullName ?? "";
            m.RecipientName = Accounts.FirstOrDefault(a => a.Id == m.RecipientId)?.FullName ?? "";
            m.RecipientList = new[] { m.RecipientId };
            return m;
        }

        public UserDto UserDto(Account a) => new UserDto
        {
            Id = a.Id, MemberId = a.MemberId, Name = a.Name, Surname = a.Surname, Email = a.Email, GenderId = a.GenderId,
            GenderName = new[] { "", "Erkek", "Kadın", "Belirtilmemiş" }[a.GenderId], MobileNumber = a.Mobile, EmergencyName = a.EmergencyName,
            EmergencyPhone = a.EmergencyPhone, ImageBase64 = a.ImageBase64, Extension = a.Extension, DateOfBirth = a.DateOfBirth
        };

        public static UserBodySizeDto WithBmi(UserBodySizeDto b)
        {
            b.BMI = b.Length > 0 ? Math.Round(b.Weight / (b.Length / 100m * (b.Length / 100m)), 1) : 0;
            return b;
        }
    }
}
