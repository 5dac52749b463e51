// Stand-in for the GallaNix web API: the data it starts with, dated relative to the day it starts.
using GallaNix.Bll.Dto;

namespace GallaNix.Server
{
    public partial class Db
    {
        // A 1x1 PNG: the product and exercise pictures.
        private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==";

        public void Seed()
        {
            var d = DateTime.Today;
            var now = DateTime.Now;
            // 60-75 minutes on: inside the cancellation limits (class 3 h, drop-in 2 h; event 24 h, used with 19 h more).
            var soon = now.Date.AddHours(now.Hour).AddMinutes(now.Minute / 15 * 15 + 75);

            Account NewAccount(int memberId, string name, string email, string password, int type = 1, bool activated = true)
            {
                var a = new Account { Id = NextId(), MemberId = memberId, Name = name.Split(' ')[0], Surname = name.Split(' ')[1], Email = email, Password = password, UserTypeId = type, Activated = activated };
                Accounts.Add(a);
                return a;
            }
            var staff = NewAccount(80, "Salon Yönetimi", "yonetim@gallanix.test", "Yonetim123", type: 2);
            var me = NewAccount(80, "Deniz Kaya", "uye@gallanix.test", "Uye12345");
            (me.GenderId, me.DateOfBirth, me.Mobile, me.EmergencyName, me.EmergencyPhone) = (2, new DateTime(1992, 5, 14), "0532 111 22 33", "Ali Kaya", "0533 444 55 66");
            NewAccount(80, "Ece Demir", "yeni@gallanix.test", "Yeni12345", activated: false).ActivationCode = Guid.NewGuid().ToString("N");
            NewAccount(81, "Can Öztürk", "diger@gallanix.test", "Diger12345");
            // Other members who fill the places.
            var fillers = "Ahmet Yıldız,Burcu Şahin,Cem Arslan,Derya Koç,Emre Kurt,Fatma Aydın,Gökhan Özdemir,Hande Çelik,İlker Polat,Zeynep Kara,Oğuz Tekin,Pınar Uçar"
                .Split(',').Select((n, i) => NewAccount(80, n, $"uye{i + 1}@ornek.test", NewPassword())).ToList();

            Booking Book(Slot s, Account a)
            {
                var b = new Booking { Id = NextId(), SlotId = s.Id, UserId = a.Id };
                Bookings.Add(b);
                return b;
            }
            Slot NewSlot(int kind, int memberId, string name, DateTime start, int quota, string coach, int subject = 0, int fill = 0, decimal price = 0, string place = "", string explanation = "", DateTime? finish = null)
            {
                var s = new Slot
                {
                    Id = NextId(), Kind = kind, MemberId = memberId, Name = name, Start = start, Quota = quota, Coach = coach, SubjectId = subject, Price = price, Place = place,
                    Explanation = explanation, BookingFinish = finish, OpenHours = kind == 1 ? 48 : 0, CancelHours = kind == 1 ? 3 : kind == 2 ? 24 : 2
                };
                Slots.Add(s);
                fillers.Take(fill).ToList().ForEach(f => Book(s, f));
                return s;
            }

            // Classes of gym 80, yesterday to 6 days on (booking opens 48 h before). Tomorrow: Spinning full, Reformer reserved;
            // in 2 days Fonksiyonel Antrenman cancelled by the gym; Boks needs a membership the member lacks.
            var classes = new[] { (9, 0, "Reformer Pilates", 2, 6, "Selin Acar"), (12, 30, "Fonksiyonel Antrenman", 1, 12, "Mert Aydın"), (19, 0, "Spinning", 1, 10, "Burak Tan"), (20, 30, "Boks", 3, 8, "Elif Er") };
            for (int day = -1; day <= 6; day++)
            {
                foreach (var (hour, minute, name, subject, quota, coach) in classes)
                {
                    var s = NewSlot(1, 80, name, d.AddDays(day).AddHours(hour).AddMinutes(minute), quota, coach, subject);
                    fillers.Take(day == 1 && name == "Spinning" ? quota : s.Id * 5 % (quota - 1)).ToList().ForEach(f => Book(s, f));
                    if ((day == 1 && subject == 2) || (day == -1 && name == "Spinning") || (day == 2 && hour == 12)) Book(s, me);
                    if (day == -1 && subject == 2) Book(s, me).Cancelled = true;
                    s.Cancelled = day == 2 && hour == 12;
                }
            }
            Book(NewSlot(1, 80, "Reformer Pilates (Ek Seans)", soon, 6, "Selin Acar", 2, fill: 2), me);
            NewSlot(1, 81, "Yoga", d.AddDays(1).AddHours(10), 10, "Ayşe Gül", 1);

            // Events (no membership needed, cancellation up to 24 h before).
            Book(NewSlot(2, 80, "Sahil Koşusu", soon.AddHours(19), 25, "Burak Tan", fill: 9, place: "Caddebostan Sahili", explanation: "10 km tempolu koşu."), me);
            NewSlot(2, 80, "Doğa Yürüyüşü", d.AddDays(3).AddHours(8), 20, "Mert Aydın", fill: 12, place: "Belgrad Ormanı", explanation: "Servis 07:00'de kalkar.", finish: d.AddDays(-1));
            Book(NewSlot(2, 80, "Mobilite Atölyesi", d.AddDays(4).AddHours(17), 12, "Selin Acar", fill: 5, place: "Stüdyo 2", explanation: "Eklem hareketliliği."), me);
            NewSlot(2, 80, "Beslenme Semineri", d.AddDays(5).AddHours(18), 30, "Dyt. Ayşe Gül", fill: 8, place: "Seminer Salonu", explanation: "Antrenman ve beslenme.", finish: d.AddDays(5));
            NewSlot(2, 80, "Yoga Kampı", d.AddDays(6).AddHours(10), 5, "Selin Acar", fill: 5, place: "Şile", explanation: "Konaklamalı kamp.", finish: d.AddDays(5));
            NewSlot(2, 80, "Salon İçi Turnuva", d.AddDays(8).AddHours(14), 16, "Elif Er", fill: 6, place: "Ana Salon", explanation: "Boks eşleşmeleri.").Cancelled = true;
            Book(NewSlot(2, 80, "Kış Kampı Tanıtımı", d.AddDays(-3).AddHours(19), 40, "Mert Aydın", fill: 10, place: "Seminer Salonu"), me);

            // Intro / drop-in lessons (no membership needed, cancellation up to 2 h before).
            NewSlot(3, 80, "Tanıtım Dersi - Reformer Pilates", d.AddHours(18), 4, "Selin Acar", fill: 1, explanation: "Reformer ile tanışma.");
            Book(NewSlot(3, 80, "Drop-in Fonksiyonel Antrenman", soon, 8, "Mert Aydın", fill: 2, price: 150, explanation: "Tek seferlik katılım."), me);
            NewSlot(3, 80, "Open Mat", d.AddDays(1).AddHours(11), 15, "Elif Er", fill: 4, explanation: "Serbest çalışma.");
            Book(NewSlot(3, 80, "Kickboks Semineri", d.AddDays(1).AddHours(16), 10, "Elif Er", fill: 3, price: 250, explanation: "Temel teknikler."), me);
            NewSlot(3, 80, "Tanıtım Dersi - Boks", d.AddDays(2).AddHours(17), 3, "Elif Er", fill: 3, explanation: "Boksa giriş.");
            NewSlot(3, 80, "Drop-in Spinning", d.AddDays(3).AddHours(19), 10, "Burak Tan", fill: 2, price: 150, explanation: "Tek seferlik katılım.").Cancelled = true;

            // Memberships, private lessons and the current account lines they give (debit: Price, credit: Payment).
            void Sale(int day, string explanation, string service, decimal price, decimal payment, string paymentType)
            {
                AccountLines.Add((me.Id, new CurrentAccountDto { Id = NextId(), Date = d.AddDays(day), Explanation = explanation, ServiceTypeName = service, ProcessName = "Satış", Price = price, SortId = 1 }));
                if (payment > 0)
                    AccountLines.Add((me.Id, new CurrentAccountDto { Id = NextId(), Date = d.AddDays(day), Explanation = explanation + " ödemesi", ServiceTypeName = service, ProcessName = "Tahsilat", PaymentTypeName = paymentType, Payment = payment, SortId = 2 }));
            }
            foreach (var (group, type, subject, from, to, contour, price, discount, payment, paymentType) in new[] {
                ("Fitness", "1 Aylık", 1, -70, -31, 0, 1800m, 0m, 1800m, "Nakit"), ("Fitness", "3 Aylık", 1, -30, 60, 0, 4500m, 500m, 2500m, "Kredi Kartı"),
                ("Reformer Pilates", "12 Ders", 2, -10, 50, 12, 3600m, 0m, 3600m, "Kredi Kartı") })
            {
                Subscriptions.Add((me.Id, new UserSubscriptionDto
                {
                    Id = NextId(), UserGroupName = group, SubscriptionTypeName = type, ProgramSubjectId = subject, StartDate = d.AddDays(from), FinishDate = d.AddDays(to), PaymentDate = d.AddDays(from),
                    Contour = contour, Price = price, Discount = discount, Payment = payment, PaymentTypeName = paymentType, RecordUser = staff.FullName, Explanation = $"{group} {type} üyelik"
                }));
                Sale(from, $"{group} {type} üyelik", "Üyelik", price - discount, payment, paymentType);
            }
            foreach (var (name, coach, from, to, contour, remaining, price, payment) in new[] { ("Kişisel Antrenman 10 Seans", "Mert Aydın", -20, 40, 10, 6, 6000m, 4000m), ("Fizyoterapi 4 Seans", "Elif Er", -90, -30, 4, 0, 2400m, 2400m) })
            {
                PrivateLessons.Add(new PrivateLessonDto
                {
                    Id = NextId(), MemberId = 80, UserId = me.Id, Name = name, CoachName = coach, StartDate = d.AddDays(from), FinishDate = d.AddDays(to), Time = new TimeSpan(18, 0, 0),
                    Contour = contour, RemainingContour = remaining, Price = price, Payment = payment, PaymentTypeName = "Kredi Kartı", Explanation = name
                });
                Sale(from, name, "Özel Ders", price, payment, "Kredi Kartı");
            }
            Sale(-8, "Protein Tozu 1 kg", "Ürün Satışı", 900, 500, "Nakit");
            foreach (var (day, price, type, text) in new[] { (-25, 1000m, "Nakit", "E-cüzdan yükleme"), (-20, -250m, "E-Cüzdan", "Kafe harcaması"), (-5, 500m, "Kredi Kartı", "E-cüzdan yükleme"), (-2, -120m, "E-Cüzdan", "Su ve içecek") })
                EWallet.Add(new EWalletDto { Id = NextId(), UserId = me.Id, Date = d.AddDays(day), Price = price, PaymentTypeName = type, Explanation = text, PersonelName = staff.FullName, Status = true });

            // Measurements.
            foreach (var (day, weight, fat, waist) in new[] { (-90, 68.4m, 29.1m, 78m), (-45, 66.1m, 27.4m, 75.5m), (-5, 64.8m, 26.0m, 73m) })
                BodySizes.Add(new UserBodySizeDto
                {
                    Id = NextId(), UserId = me.Id, Date = d.AddDays(day), Length = 168, Weight = weight, PercentBodyFat = fat, WaistSize = waist, AbdomenSize = waist + 6, Pulse = 72, Systole = 120, Diastole = 80,
                    TotalBodyWater = 50.2m, MuscleMass = Math.Round(weight * 0.42m, 1), Tallow = Math.Round(weight * fat / 100, 1), TrunkSize = 92, UnderTrunkSize = 76, HipSize = waist + 27, CalfSize = 36,
                    LeftUpperLegSize = 57, RightUpperLegSize = 57.5m, LeftCalfSize = 36, RightCalfSize = 36.5m, LeftArmSize = 28, RightArmSize = 28.5m, ShoulderSize = 104, AgeOfMetabolism = 33 + day / 45, BoneRatio = 4.1m, Status = true
                });
            foreach (var (day, g, first) in new[] { (-60, 3, true), (-7, 4, false) })
                Physiotherapy.Add(new PhysiotherapistDto
                {
                    Id = NextId(), UserId = me.Id, Date = d.AddDays(day), IsHamstringMuscleShortening = true, IsIliopsoasMuscleShortening = first, IsKifoz = first, IsHeadAnteriorTilt = first,
                    UpperEkstremiteDistalRight = g + 1, UpperEkstremiteDistalLeft = g + 1, UpperEkstremiteProksimalRight = g + 1, UpperEkstremiteProksimalLeft = g,
                    LowerEkstremiteDistalRight = g + 1, LowerEkstremiteDistalLeft = g + 1, LowerEkstremiteProksimalRight = g, LowerEkstremiteProksimalLeft = g, Status = true
                });

            // Personal videos; the programme: 3 exercises a day from 3 days back to 3 on, resting in 2 days; past ones mostly done.
            foreach (var (text, url) in new[] { ("Isınma ve mobilite rutini", "IT94xC35u6k"), ("Core güçlendirme", "DHD1-2P94DI"), ("Esneme ve soğuma", "g_tea8ZNk5A") })
                Videos.Add((me.Id, new UserVideoDto { Id = NextId(), Explanation = text, Url = url }));
            var exercises = new[] { ("Göğüs", "Bench Press", "4 set x 10 tekrar.", "rT7DgCr-3pg"), ("Sırt", "Lat Pulldown", "4 set x 12 tekrar.", "CAwf7n6Luuc"), ("Bacak", "Squat", "5 set x 8 tekrar.", "ultWZbUMPL8"),
                ("Omuz", "Shoulder Press", "3 set x 12 tekrar.", "qEwKCR5JCog"), ("Karın", "Plank", "3 set x 45 saniye.", "pSHjTRCQxIw"), ("Kardiyo", "Koşu Bandı", "20 dakika orta tempo.", "") };
            for (int day = -3; day <= 3; day++)
            {
                for (int k = 0; k < 3 && day != 2; k++)
                {
                    int i = ((day + 3) * 3 + k) % exercises.Length;
                    var (subject, video, explanation, videoId) = exercises[i];
                    Trainings.Add((me.Id, d.AddDays(day), new ProgramTrainingDto
                    {
                        Id = NextId(), ProgramId = 1, ProgramName = "Başlangıç Kuvvet Programı", TrainingSubjectName = subject, TrainingVideoId = i + 1, TrainingVideoName = video, VideoId = videoId,
                        Explanation = explanation, Hit = day < 0 && !(day == -1 && k == 2) ? 1 : 0, ImageData = k == 0 ? "data:image/png;base64," + Png : null, Extension = "png"
                    }));
                }
            }

            // Messages both ways between the member and the staff user.
            foreach (var (from, to, day, subject, text, read) in new[] {
                (staff, me, -6, "Aramıza hoş geldiniz", "Ders programımızı uygulamadan takip edebilirsiniz.", true), (me, staff, -4, "Dolap talebi", "Aylık kiralık dolap almak istiyorum.", true),
                (staff, me, -3, "Ynt: Dolap talebi", "42 numaralı dolap sizin için ayrıldı.", true), (staff, me, -2, "Bayram çalışma saatleri", "Bayramda salonumuz 10:00-18:00 arası açıktır.", false),
                (staff, me, 0, "Reformer kontenjanı", "Reformer derslerinin kontenjanı artırılmıştır.", false) })
                Messages.Add(new MessageDto { Id = NextId(), Date = d.AddDays(day).AddHours(8), SenderId = from.Id, RecipientId = to.Id, Subject = subject, Explanation = text, IsRead = read });

            // Shop stock per gym.
            foreach (var (member, name, size, color, price, count, sold) in new[] { (80, "Protein Tozu", "1 kg", "Çikolatalı", 900m, 20, 6), (80, "GallaNix Tişört", "M", "Siyah", 350m, 30, 12),
                (80, "GallaNix Tişört", "L", "Siyah", 350m, 25, 25), (80, "Boks Eldiveni", "12 oz", "Kırmızı", 1250m, 8, 3), (80, "Su Şişesi", "750 ml", "Şeffaf", 120m, 50, 20), (81, "Yoga Matı", "183 cm", "Mor", 600m, 10, 2) })
                Stock.Add(new StockDto
                {
                    Id = NextId(), MemberId = member, ProductId = Stock.FirstOrDefault(x => x.ProductName == name)?.ProductId ?? NextId(), ProductName = name, ProductSize = size, ProductColor = color,
                    Price = price, Count = count, SoldCount = sold, Date = d.AddDays(-15), PaymentTypeName = "Nakit / Kredi Kartı", Explanation = "Salondan teslim alınır.", Extension = "png", ImageData = Png
                });
        }
    }
}
