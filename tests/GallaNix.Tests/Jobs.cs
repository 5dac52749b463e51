// One test per job of the app: the member's way through the app from its start, what the member sees,
// and, where the job changes the server's data, that the change shows on the next load.
using System.Text.RegularExpressions;
using GallaNix.Views;
using Microsoft.Maui.Controls;
using Xunit;
using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;
using static GallaNix.Tests.Ui;
using WebView = Microsoft.Maui.Controls.WebView;

namespace GallaNix.Tests;

/// <summary>
/// Every test in the xUnit collection named "app" runs one at a time, never alongside another test
/// of that collection, so two tests never drive the app and its server together.
/// </summary>
[Collection("app")]
public class Jobs
{
    /// <summary>
    /// Gives today plus the given days in dd.MM.yyyy, the form the app prints dates in; the seeded
    /// data is also dated from DateTime.Today, so Day(-4) matches the message seeded four days
    /// back.
    /// </summary>
    static string Day(int days) => DateTime.Today.AddDays(days).ToString("dd.MM.yyyy");

    [Fact]
    public void SignIn_AndTheNextStartSignsInByItself()
    {
        Launch();
        SignIn();
        Assert.IsType<MainMenuView>(Current);
        // With the sign-in remembered, the restarted app opens straight on the main menu; the
        // empty Alerts shows that no alert came up on either start.
        Restart();
        Assert.IsType<MainMenuView>(Current);
        Assert.Equal("", Alerts());
    }

    [Fact]
    public void Register_ReadTheTexts_ActivateByTheLink_SignIn()
    {
        Launch(changesServer: true);
        Tap("KAYIT OL");
        // Each link opens its PDF in the bundled pdf.js viewer as a local file URL, so the WebView
        // must allow file access.
        foreach (var (link, pdf) in new[] { ("Üyelik Sözleşmesi", "80.pdf"), ("Aydınlatma Metni", "80_80.pdf") })
        {
            Tap(link);
            Assert.Equal("file:///android_asset/pdfjs/web/viewer.html?file=file:///android_asset/" + pdf, Screen());
            Assert.True(One<WebView>().Handler!.PlatformView.Settings.AllowFileAccess);
            Back();
        }
        One<Picker>().SelectedIndex = 1;
        Type("Adınız", "Selin");
        Type("Soyadınız", "Yılmaz");
        Type("E-mail adresiniz", "selin@gallanix.test");
        Type("Şifre", "Selin123");
        Type("Şifre Tekrar", "Selin123");
        Tap("Fotoğraf Seç");
        PickPhoto();
        Assert.False(Find("KAYIT OL").IsEnabled);   // until the agreement is ticked
        One<CheckBox>().IsChecked = true;
        Tap("KAYIT OL");
        Assert.Equal("Kullanıcı kaydınız alınmıştır. Aktivasyon linki gelen kutunuza iletildi. Lütfen hesabınızı aktive ediniz.", Alerts());
        Assert.IsType<LoginView>(Current);

        // Signing in before activation is refused with this alert, because the account is still
        // inactive.
        SignIn("selin@gallanix.test", "Selin123");
        Assert.Equal("Lütfen Aktivasyon Mailini Onaylayınız", Alerts());
        // Api.Printed searches the server's printed output; the pattern skips lazily past the new
        // address to the first http URL ending in /activate/ and a code, and that URL is what gets
        // requested.
        using (var http = new HttpClient())   // the member opens the mailed activation link
            http.Send(new(HttpMethod.Get, Api.Printed(@"<selin@gallanix.test>[\s\S]*?(http\S+/activate/\w+)"))).EnsureSuccessStatusCode();
        SignIn("selin@gallanix.test", "Selin123");
        Assert.Contains("Merhaba Selin", Screen());
        Go("Hesabım", "Profil Bilgileri");   // the chosen photo replaces the placeholder image
        // The form asked for no birth date, and the profile shows today's date in that field.
        Assert.Equal("Fotoğraf Seç\nSelin\nYılmaz\nselin@gallanix.test\n" + Day(0) + "\nKadın\nGüncelle", Screen());
    }

    [Fact]
    public void ForgotPassword_TheMailedPasswordSignsIn()
    {
        Launch(changesServer: true);
        Tap("Şifremi Unuttum!");
        Type("E-mail adresiniz", "uye@gallanix.test");
        Tap("GÖNDER");
        Assert.Equal("Yeni şifreniz e-mail adresinize gönderilmiştir.", Alerts());
        Assert.IsType<LoginView>(Current);
        SignIn();
        // The reset has replaced the seeded password, so SignIn's default one is now refused.
        Assert.Equal("Şifreniz hatalı.", Alerts());
        SignIn(password: Api.Printed(@"<uye@gallanix.test>[\s\S]*?Yeni şifreniz: (\w+)"));
        Assert.IsType<MainMenuView>(Current);
    }

    [Fact]
    public void MainMenu_GreetsSendsThePushToken_SignOutIsRemembered()
    {
        Launch();
        // The mark is taken before signing in, so only server output after it counts; the pattern
        // requires a 200 response to this sign-in's token POST.
        var mark = Api.Mark;
        SignIn();
        Assert.Contains("Merhaba Deniz", Screen());
        Api.Printed(@"Request finished \S+ POST \S+/api/user/firebase-token - (200)", mark);
        Tap("logout.png");
        // Answer(false) declines the confirmation and returns its text; declining keeps the member
        // on the menu.
        Assert.Equal("Çıkmak istediğinizden emin misiniz?", Answer(false));
        Assert.IsType<MainMenuView>(Current);
        Tap("logout.png");
        Answer(true);
        Assert.IsType<LoginView>(Current);
        Assert.False(DeviceHost.GoBack());   // the menu is gone: back does not return to it
        Restart();
        Assert.IsType<LoginView>(Current);
        // After signing out and restarting, the login page still shows the last e-mail address.
        Assert.Contains("uye@gallanix.test", Screen());
    }

    [Fact]
    public void GymEntryQr_CountsDownTenSeconds_ThenRegenerates()
    {
        Launch();
        SignIn();
        Tap("Salon Giriş");   // left and opened again before the first countdown ends
        Back();
        // Two seconds pass while the member is away, so this second opening starts its own
        // ten-second countdown.
        DeviceHost.RunTimers(TimeSpan.FromSeconds(2));
        Tap("Salon Giriş");
        var qr = One<BarcodeGeneratorView>();
        var first = qr.Value;
        Assert.Equal(BarcodeFormat.QrCode, qr.Format);
        // The value is digits, a semicolon and a date with time to the second; the time part is
        // what lets the later code differ from this one.
        Assert.Matches(@"^\d+;\d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d$", first);
        Assert.DoesNotContain("QRKOD ÜRET", Screen());
        DeviceHost.RunTimers(TimeSpan.FromSeconds(3.5));
        // At 3.5 s into the 10 s countdown, the screen holds only the remaining seconds: 10 - 3.5
        // = 6.5, and the range 5 to 7 accepts either rounding plus a second of slack.
        Assert.InRange(int.Parse(Screen()), 5, 7);
        DeviceHost.RunTimers(TimeSpan.FromSeconds(6.5));
        // After 3.5 + 6.5 = 10 s the count reaches 0, the code is removed and the button to make a
        // new one appears.
        Assert.Equal("0\nQRKOD ÜRET", Screen());
        Assert.Empty(All<BarcodeGeneratorView>());
        Tap("QRKOD ÜRET");
        Assert.NotEqual(first, One<BarcodeGeneratorView>().Value);
        Assert.DoesNotContain("QRKOD ÜRET", Screen());
    }

    /// <summary>
    /// Each case gives the menu entry, how many times to tap SONRAKİ, the row's text and the two
    /// button labels. Seeded: Fonksiyonel Antrenman tomorrow at 12:30, not booked by the member,
    /// who holds only the Reformer class that day; the Beslenme Semineri, whose booking stays open
    /// until its day; Open Mat tomorrow, with 4 places taken of 15.
    /// </summary>
    [Theory]
    [InlineData("Ders Rezervasyon", 1, "Ders : Fonksiyonel Antrenman", "REZERVASYON", "REZERVASYONU İPTAL ET")]
    [InlineData("Etkinlik Rezervasyon", 0, "Beslenme Semineri", "Rezervasyon", "İptal Et")]
    [InlineData("Tanıtım Ders Rezervasyon", 1, "Açıklama : Serbest çalışma.", "REZERVASYON", "REZERVASYONU İPTAL ET")]
    public void Reserve_ShowsOnTheNextLoad_ThenCancel(string menu, int days, string item, string reserve, string cancel)
    {
        Launch(changesServer: true);
        SignIn();
        void Open()
        {
            Go(menu);
            for (int i = 0; i < days; i++) Tap("SONRAKİ");
        }
        // Takes the last "n / m" that ends a line in the row and returns n, the booked count.
        int Booked() => int.Parse(Regex.Matches(Screen(Row(item)), @"(\d+)\s*/\s*\d+$", RegexOptions.Multiline)[^1].Groups[1].Value);
        void Shows(int booked, string button)
        {
            Assert.Equal(booked, Booked());
            Assert.Equal(button, One<Button>(Row(item)).Text);
        }
        Open();
        // The count is read from the screen rather than worked out from the seed, where a class's
        // fill depends on its id: s.Id * 5 % (quota - 1).
        var before = Booked();
        Tap(reserve, Row(item));
        Assert.EndsWith("rezervasyonunuz alınmıştır.", Alerts());
        Shows(before + 1, cancel);
        Back();
        // Leaving and opening again loads the list anew, so the extra place and the cancel button
        // must come from the server.
        Open();
        Shows(before + 1, cancel);
        Tap(cancel, Row(item));
        Assert.EndsWith("rezervasyonunuz iptal edilmiştir.", Alerts());
        Shows(before, reserve);
    }

    [Fact]
    public void TrainingProgramme_MarkDone_Detail_Video()
    {
        Launch(changesServer: true);
        SignIn();
        Go("Antrenman Programı");
        // Day 0 takes exercises ((0 + 3) * 3 + k) % 6, which are 3, 4 and 5: Shoulder Press, Plank
        // and Koşu Bandı. Hit is seeded 1 only on past days, so here it is 0.
        Assert.Contains("Tamamlanma: 0", Screen(Row("Shoulder Press")));
        Tap("TAMAMLADIM", Row("Shoulder Press"));
        void Done()
        {
            Assert.Contains("Tamamlanma: 1", Screen(Row("Shoulder Press")));
            Assert.False(Find("TAMAMLADIM", Row("Shoulder Press")).IsEnabled);
            // Plank stays enabled, so marking one exercise leaves the others of the day open.
            Assert.True(Find("TAMAMLADIM", Row("Plank")).IsEnabled);
        }
        Done();
        Go("SONRAKİ", "ÖNCEKİ");   // the day loaded again
        Done();
        Tap("DETAY", Row("Shoulder Press"));
        Assert.Equal("Başlangıç Kuvvet Programı\nShoulder Press\nOmuz\n3 set x 12 tekrar.\nOYNAT", Screen());
        Tap("OYNAT");
        // The embed URL ends in the video id seeded for Shoulder Press.
        Assert.Equal("https://www.youtube-nocookie.com/embed/qEwKCR5JCog", Screen());
    }

    [Fact]
    public void PersonalVideos_ARowPlaysItsVideo()
    {
        Launch();
        SignIn();
        Go("Kişisel Antrenman Programı");
        // Only the three seeded videos are listed, in the order they were seeded.
        Assert.Equal("Isınma ve mobilite rutini\nCore güçlendirme\nEsneme ve soğuma", Screen());
        TapRow("Core güçlendirme");
        Assert.Equal("https://www.youtube-nocookie.com/embed/DHD1-2P94DI", Screen());
    }

    [Fact]
    public void Messages_ReadingMarksRead_ASentMessageIsAmongOutgoing()
    {
        Launch(changesServer: true);
        SignIn();
        Go("Mesajlar");
        // Reads the font of the label whose text is exactly the subject within that message's row;
        // unread messages are bold.
        FontAttributes Weight(string subject) => All<Label>(Row(subject)).Single(l => l.Text == subject).FontAttributes;
        // Seeded as unread: Bayram çalışma saatleri. Seeded as read: Ynt: Dolap talebi.
        Assert.Equal(FontAttributes.Bold, Weight("Bayram çalışma saatleri"));
        Assert.Equal(FontAttributes.None, Weight("Ynt: Dolap talebi"));
        TapRow("Bayram çalışma saatleri");
        Assert.Equal("Bayram çalışma saatleri\nBayramda salonumuz 10:00-18:00 arası açıktır.", Screen());
        Back();
        // Loading the inbox again shows the opened message as read, while Reformer kontenjanı,
        // never opened, stays bold.
        Tap("GELEN MESAJ");
        Assert.Equal(FontAttributes.None, Weight("Bayram çalışma saatleri"));
        Assert.Equal(FontAttributes.Bold, Weight("Reformer kontenjanı"));

        Tap("GİDEN MESAJ");
        // The member's only seeded outgoing message is Dolap talebi, sent four days back.
        Assert.Equal(Day(-4) + "\nDolap talebi", Screen(One<ListView>()));
        Tap("YENİ");
        Type("Konu", "Havlu talebi");
        Type("Mesajınızı buraya yazınız", "Havlu hizmetiniz var mı?");
        Tap("HADİ GÖNDER");
        Assert.Equal("Mesajınız gönderilmiştir.", Alerts());
        Tap("GİDEN MESAJ");
        TapRow("Havlu talebi");
        Assert.Equal("Havlu talebi\nHavlu hizmetiniz var mı?", Screen());
    }

    [Fact]
    public void ChangePassword_TheNewOneSignsIn()
    {
        Launch(changesServer: true);
        SignIn();
        Go("Hesabım", "Şifremi Değiştir");
        // This is the member's seeded password.
        Type("Eski Şifre", "Uye12345");
        Type("Yeni Şifre", "Deniz2026");
        Type("Yeni Şifre Tekrar", "Deniz2026");
        Tap("ŞİFREMİ DEĞİŞTİR");
        Assert.Equal("Şifreniz değiştirildi.", Alerts());
        Assert.IsType<HesabimView>(Current);
        Restart();   // the remembered sign-in has the new password
        Assert.IsType<MainMenuView>(Current);
        NewPhone();
        // On the new phone, the default seeded password is now refused.
        SignIn();
        Assert.Equal("Şifreniz hatalı.", Alerts());
        SignIn(password: "Deniz2026");
        Assert.IsType<MainMenuView>(Current);
    }

    [Fact]
    public void Profile_LoadsSavesAndTakesAPhoto()
    {
        Launch(changesServer: true);
        SignIn();
        Go("Hesabım", "Profil Bilgileri");
        // These are the member's seeded profile fields; profillogo.png is the placeholder shown
        // while there is no photo.
        Assert.Equal("profillogo.png\nFotoğraf Seç\nDeniz\nKaya\nuye@gallanix.test\n0532 111 22 33\n14.05.1992\nAli Kaya\n0533 444 55 66\nKadın\nGüncelle", Screen());
        Type("Cep telefonunuz", "0555 000 11 22");
        One<DatePicker>().Date = new DateTime(1991, 3, 2);
        // Index 2 is shown after reloading as Belirtmek istemiyorum.
        One<Picker>().SelectedIndex = 2;
        Tap("Güncelle");
        Assert.Equal("Kaydetme işlemi başarıyla tamamlandı.", Alerts());
        Tap("Fotoğraf Seç");
        PickPhoto();
        Back();
        Tap("Profil Bilgileri");   // loaded again: the photo replaces the placeholder image
        Assert.Equal("Fotoğraf Seç\nDeniz\nKaya\nuye@gallanix.test\n0555 000 11 22\n02.03.1991\nAli Kaya\n0533 444 55 66\nBelirtmek istemiyorum\nGüncelle", Screen());
        // The picked photo is shown from a stream rather than from the placeholder file.
        Assert.IsType<StreamImageSource>(((Image)Current.FindByName("userImage")!).Source);
    }

    [Fact]
    public void Memberships_SubscriptionsAndPrivateLessons()
    {
        Launch();
        SignIn();
        Go("Hesabım", "Üyeliklerim");
        // The seed gives the member three subscriptions and two private lessons, hence five cells;
        // the private lesson shows 6 remaining of 10.
        Assert.Equal($"12 Ders / Reformer Pilates\n{Day(-10)} - {Day(50)}\n10 / 12", Screen(Row("12 Ders / Reformer Pilates")));
        Assert.Contains("3 Aylık / Fitness", Screen());
        Assert.Equal($"Kişisel Antrenman 10 Seans\nMert Aydın\n{Day(-20)} - {Day(40)}\n6 / 10", Screen(Row("Kişisel Antrenman 10 Seans")));
        Assert.Equal(5, All<Cell>().Count());
    }

    [Fact]
    public void EWallet_ListsTheMovements()
    {
        Launch();
        SignIn();
        Go("Hesabım", "E-Cüzdan Bakiye");
        // There are four seeded wallet movements; the -250 spent at the café was paid from the
        // wallet 20 days back.
        Assert.Equal(4, All<Cell>().Count());
        Assert.Equal($"{Day(-20)}\nE-Cüzdan\n-250\nKafe harcaması", Screen(Row("Kafe harcaması")));
    }

    [Fact]
    public void CurrentAccount_WithItsTotals()
    {
        Launch();
        SignIn();
        Go("Hesabım", "Hesabım");
        // Six sales each add a debit line and a payment line, making 12. Debit: 1800 + (4500 -
        // 500) + 3600 + 6000 + 2400 + 900 = 18700. Credit: 1800 + 2500 + 3600 + 4000 + 2400 + 500
        // = 14800. Left: 3900.
        Assert.Equal(12, All<Cell>().Count());
        // A payment line carries only Payment, so its debit column shows 0.
        Assert.Equal($"{Day(-8)}\nProtein Tozu 1 kg ödemesi\n0\n500", Screen(Row("Protein Tozu 1 kg ödemesi")));
        Assert.EndsWith("Borç : 18700 ₺\nAlacak : 14800 ₺\nKalan : 3900 ₺", Screen());
    }

    [Fact]
    public void Measurements_GeneralAndPhysiotherapy_WithDetails()
    {
        Launch();
        SignIn();
        Go("Hesabım", "Ölçümlerim", "Genel Ölçümlerim");
        // The list runs newest first.
        Assert.Equal($"{Day(-5)}\n{Day(-45)}\n{Day(-90)}", Screen(One<ListView>()));
        TapRow(Day(-45));
        // BMI is 66.1 / 1.68² ≈ 23.4; the pressure is printed as Diastole/Systole, 80/120.
        Assert.StartsWith($"{Day(-45)} tarihli ölçüm\nNabız :\n72\nBoy :\n168\nTansiyon :\n80/120\nBMI :\n23.4\nYağ :\n27.4\nKilo :\n66.1", Screen());
        Back();
        Back();
        Tap("Fizyoterapi Ölçümlerim");
        Assert.Equal($"{Day(-7)}\n{Day(-60)}", Screen(One<ListView>()));
        TapRow(Day(-60));
        // The record from 60 days back is seeded with first = true, so iliopsoas shows Var; QCeps
        // is never set, so it shows Yok; the lower proximal left value is g = 3.
        Assert.StartsWith($"{Day(-60)} tarihli ölçüm\nİliopsoas Kas Kısalığı :\nVar\nQCeps Kas Kısalığı :\nYok", Screen());
        Assert.EndsWith("Alt Extremite Proksimal Sol :\n3/5", Screen());
    }

    [Fact]
    public void MyReservations_ActiveAndCancelled()
    {
        Launch();
        SignIn();
        Go("Hesabım", "Rezervasyonlarım");
        Assert.Equal($"Mobilite Atölyesi\n{Day(4)} 17:00\nSelin Acar", Screen(Row("Mobilite Atölyesi")));
        // Splitting into lines checks that no whole line is Fonksiyonel Antrenman, since Drop-in
        // Fonksiyonel Antrenman is active.
        Assert.DoesNotContain("Fonksiyonel Antrenman", Screen().Split('\n'));
        Tap("İptal Edilenler");
        // One entry is the class the gym cancelled, which the member held; the other is the
        // member's own cancelled Reformer booking from yesterday.
        Assert.Equal($"Fonksiyonel Antrenman\n{Day(2)} 12:30\nMert Aydın\nReformer Pilates\n{Day(-1)} 09:00\nSelin Acar", Screen(One<ListView>()));
        Tap("Aktifler");
        // The active list holds the member's 8 uncancelled seeded bookings, past ones included.
        Assert.Equal(8, All<Cell>().Count());
    }

    [Fact]
    public void DeleteMembership_TheMemberCanNoLongerSignIn()
    {
        Launch(changesServer: true);
        SignIn();
        Go("Hesabım", "Üyeliğimi Sil");
        // Answer(true) confirms the deletion and returns the question's text.
        Assert.Equal("Üyeliğinizi silmek istediğinizden eminmisiniz.", Answer(true));
        Assert.IsType<LoginView>(Current);
        Assert.False(DeviceHost.GoBack());   // the account's pages are gone
        Assert.Equal("Üyeliğiniz silinmiştir. Tekrar üye olmak için üye kayıt formunu kullanabilirsiniz.", Alerts());
        SignIn();
        // The deleted account's e-mail address no longer finds a membership.
        Assert.Equal("Bu e-mail adresine ait üyelik bulunamadı.", Alerts());
        Assert.IsType<LoginView>(Current);
    }

    [Fact]
    public void ServicesDocument_FromTheMainMenu()
    {
        Launch();
        SignIn();
        Go("Hizmetlerimiz");
        Assert.Equal("file:///android_asset/pdfjs/web/viewer.html?file=file:///android_asset/80_Sartname.pdf", Screen());
        Assert.True(One<WebView>().Handler!.PlatformView.Settings.AllowUniversalAccessFromFileURLs);
    }

    [Fact]
    public void Shop_ListsTheGymsStock()
    {
        Launch();
        SignIn();
        Go("Shop");
        // Gym 80 has five stock rows, counting each T-shirt size and the sold-out L; the Yoga Matı
        // belongs to gym 81 and is not listed.
        Assert.Equal(5, All<Cell>().Count());
        Assert.Equal("Protein Tozu\nÇikolatalı\n1 kg\n900 ₺", Screen(Row("Protein Tozu")));
        Assert.DoesNotContain("Yoga Matı", Screen());
    }
}
