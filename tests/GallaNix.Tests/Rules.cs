// The app's own rules and branches: each screen's input checks, empty days, the reservation states' buttons,
// sign-in refusals, a server out of reach, and the helpers the screens rely on.
using GallaNix.Bll.Dto;
using GallaNix.BLL.Entity;
using GallaNix.Views;
using Microsoft.Maui.Controls;
using Xunit;
using static GallaNix.Tests.Ui;

namespace GallaNix.Tests;

/// <summary>
/// The "app" collection shares one Api fixture across these tests, so its server and temporary
/// folder are disposed only after the last test; with parallel runs disabled, each test drives the
/// one app instance alone.
/// </summary>
[Collection("app")]
public class Rules
{
    /// <summary>Types the '|'-separated values into the fields in order; the fields after them are left empty.</summary>
    static void Fill(string values, params string[] placeholders)
    {
        // Splitting never returns an empty array, so an empty string gives one empty value and
        // every field is then cleared.
        var given = values.Split('|');
        // For example, "Ece|Demir" with five placeholders types Ece and Demir into the first two
        // fields and "" into the other three.
        for (int i = 0; i < placeholders.Length; i++) Type(placeholders[i], i < given.Length ? given[i] : "");
    }

    [Theory]
    [InlineData("uye@gallanix.test", "", "E-mail ve Şifre Bilgisini Giriniz.")]
    [InlineData("uye@gallanix.test", "Uye54321", "Şifreniz hatalı.")]
    [InlineData("yeni@gallanix.test", "Yeni12345", "Lütfen Aktivasyon Mailini Onaylayınız")]
    public void SignIn_IsRefused_AndNothingIsRemembered(string email, string password, string warning)
    {
        // Launch() passes false, so an unchanged server is reused and only a new, empty phone
        // folder is made.
        Launch();
        SignIn(email, password);
        Assert.Equal(warning, Alerts());
        Assert.IsType<LoginView>(Current);
        // Restart keeps the same data folder, so anything saved by the refused sign-in would be
        // loaded again.
        Restart();
        // Screen() includes Entry texts, so a remembered e-mail would appear in the sign-in form.
        Assert.DoesNotContain(email, Screen());
    }

    [Theory]
    [InlineData(-1, "", "Lütfen Kayıt Amacınız Bölümünü Seçiniz.")]
    [InlineData(0, "", "Lütfen Adınızı Giriniz.")]
    [InlineData(0, "Ece", "Lütfen Soyadınızı Giriniz.")]
    [InlineData(0, "Ece|Demir", "Lütfen Mail Adresinizi Giriniz.")]
    [InlineData(0, "Ece|Demir|ece.demir@", "Lütfen Geçerli Bir Mail Adresinizi Giriniz.")]
    [InlineData(0, "Ece|Demir|ece@gallanix.test", "Lütfen Yeni şifrenizi Giriniz.")]
    [InlineData(0, "Ece|Demir|ece@gallanix.test|12345", "Şifreniz en az 6 karakter olmalı")]
    [InlineData(0, "Ece|Demir|ece@gallanix.test|123456", "Lütfen Şife Tekrarını Giriniz.")]
    [InlineData(0, "Ece|Demir|ece@gallanix.test|123456|654321", "Yeni Şifreniz ile Şifte Tekrarınız aynı değil.")]
    [InlineData(0, "Ece|Demir|yeni@gallanix.test|123456|123456", "Bu e-mail adresi ile daha önce kayıt olunmuştur.")]
    public void Register_WarnsAtTheFirstMissingOrWrongField(int purpose, string fields, string warning)
    {
        Launch();
        Tap("KAYIT OL");
        // An index of -1 leaves the picker without a selection, and that is the first check the
        // screen makes.
        One<Picker>().SelectedIndex = purpose;
        // In the "ece.demir@" case the password fields stay empty, yet the mail warning comes
        // first, which shows the order of the checks.
        Fill(fields, "Adınız", "Soyadınız", "E-mail adresiniz", "Şifre", "Şifre Tekrar");
        // The checkbox is ticked in every case, so only the picker and the fields change between
        // rows.
        One<CheckBox>().IsChecked = true;
        Tap("KAYIT OL");
        Assert.Equal(warning, Alerts());
        // Still being on the registration page shows that a refused form does not navigate away.
        Assert.IsType<KayitOlView>(Current);
    }

    [Theory]
    [InlineData("", "Lütfen Mail Adresinizi Giriniz.")]
    [InlineData("kimse@gallanix.test", "Bu e-mail adresine ait üyelik bulunamadı.")]
    public void ForgotPassword_Warns(string email, string warning)
    {
        Launch();
        Tap("Şifremi Unuttum!");
        // Typing "" sets the field's text to empty rather than leaving it unset.
        Type("E-mail adresiniz", email);
        Tap("GÖNDER");
        Assert.Equal(warning, Alerts());
        Assert.IsType<SifremiUnuttumView>(Current);
    }

    [Theory]
    [InlineData("", "Lütfen Eski Şifrenizi Giriniz.")]
    [InlineData("Uye12345", "Lütfen Yeni şifrenizi Giriniz.")]
    [InlineData("Uye12345|12345", "Şifreniz en az 6 karakter olmalı")]
    [InlineData("Uye12345|123456", "Lütfen Şife Tekrarını Giriniz.")]
    [InlineData("Uye12345|123456|654321", "Yeni Şifreniz ile Şifte Tekrarınız aynı değil.")]
    [InlineData("Uye54321|123456|123456", "Mevcut şifreniz hatalı.")]
    public void ChangePassword_WarnsAtTheFirstMissingOrWrongField_AndKeepsTheStoredOne(string fields, string warning)
    {
        Launch();
        SignIn();
        Go("Hesabım", "Şifremi Değiştir");
        // "Uye54321" in the last case is a complete but wrong old password, so the only failure
        // left is on the server side.
        Fill(fields, "Eski Şifre", "Yeni Şifre", "Yeni Şifre Tekrar");
        Tap("ŞİFREMİ DEĞİŞTİR");
        Assert.Equal(warning, Alerts());
        Assert.IsType<SifremiDegistirView>(Current);
        // A restart on the same phone that still opens the main menu shows that the refused change
        // did not end the saved session.
        Restart();
        Assert.IsType<MainMenuView>(Current);
    }

    [Theory]
    [InlineData("Adınız", "", "Lütfen Adınızı Giriniz.")]
    [InlineData("Soyadınız", "", "Lütfen Soyadınızı Giriniz.")]
    [InlineData("E-mail adresiniz", "", "Lütfen Mail Adresinizi Giriniz.")]
    [InlineData("E-mail adresiniz", "deniz.kaya", "Lütfen Geçerli Bir Mail Adresinizi Giriniz.")]
    [InlineData("E-mail adresiniz", "yonetim@gallanix.test", "Bu e-mail adresi başka bir üye tarafından kullanılmaktadır.")]
    public void Profile_Warns_AndNothingIsSaved(string placeholder, string value, string warning)
    {
        Launch();
        SignIn();
        Go("Hesabım", "Profil Bilgileri");
        // This snapshot of every visible text is compared after reopening the page, to show the
        // server still holds the earlier values.
        var saved = Screen();
        Type(placeholder, value);
        Tap("Güncelle");
        Assert.Equal(warning, Alerts());
        // Going back and reopening makes the page load its fields again instead of showing the
        // edited Entry.
        Back();
        Tap("Profil Bilgileri");
        Assert.Equal(saved, Screen());
    }

    [Theory]
    [InlineData("", "", "Mesaj konusunu boş bırakamazsınız.")]
    [InlineData("Dolap", "", "Mesaj içeriğini boş bırakamazsınız.")]
    public void NewMessage_NeedsASubjectAndABody(string subject, string body, string warning)
    {
        Launch();
        SignIn();
        Go("Mesajlar", "YENİ");
        Type("Konu", subject);
        Type("Mesajınızı buraya yazınız", body);
        Tap("HADİ GÖNDER");
        Assert.Equal(warning, Alerts());
        Back();
        Tap("GİDEN MESAJ");
        // The outgoing list still has a single row, so the refused message added nothing.
        Assert.Single(All<Cell>());
    }

    [Theory]
    [InlineData("Ders Rezervasyon", 10, "Bu güne ait ders bulunmamaktadır.")]
    [InlineData("Tanıtım Ders Rezervasyon", 10, "Bu güne ait drop-in / open mat / seminer bulunmamaktadır.")]
    [InlineData("Antrenman Programı", 2, "Bu güne ait antrenman programı bulunmamaktadır.")]
    public void ADayWithNothing_ShowsItsMessageInsteadOfAList(string menu, int days, string message)
    {
        Launch();
        SignIn();
        Go(menu);
        // Setting Date makes the screen load that day; each offset is a day with no entries on the
        // seeded server.
        One<DatePicker>().Date = DateTime.Today.AddDays(days);
        // Splitting into lines makes the message match a whole line, not just part of one.
        Assert.Contains(message, Screen().Split('\n'));
        Assert.Empty(All<Cell>());
    }

    // ProcessType 0 info, 1 reserve, 2 cancel, 3 too late to cancel, 4 cancelled by the gym: each row shows its one button.
    [Theory]
    [InlineData("Ders Rezervasyon", 1, "Ders : Boks", "BİLGİ İÇİN TIKLAYIN!", "Bu ders için geçerli üyeliğiniz bulunmamaktadır.")]
    [InlineData("Ders Rezervasyon", 1, "Ders : Fonksiyonel Antrenman", "REZERVASYON", null)]
    [InlineData("Ders Rezervasyon", 1, "Ders : Reformer Pilates", "REZERVASYONU İPTAL ET", null)]
    [InlineData("Ders Rezervasyon", -1, "Ders : Spinning", "İptal Et", "Bu rezervasyonu iptal edemezsiniz.")]
    [InlineData("Ders Rezervasyon", 2, "Ders : Fonksiyonel Antrenman", "DERS İPTAL EDİLDİ", "salon tarafından iptal edilmiştir.")]
    [InlineData("Etkinlik Rezervasyon", 0, "Yoga Kampı", "BİLGİ", "Kontenjan dolu.")]
    [InlineData("Etkinlik Rezervasyon", 0, "Sahil Koşusu", "İptal Et", "Bu rezervasyonu iptal edemezsiniz.")]
    [InlineData("Etkinlik Rezervasyon", 0, "Salon İçi Turnuva", "Ders İptal", "salon tarafından iptal edilmiştir.")]
    [InlineData("Tanıtım Ders Rezervasyon", 2, "Açıklama : Boksa giriş.", "BİLGİ İÇİN TIKLAYIN!", "Kontenjan dolu.")]
    [InlineData("Tanıtım Ders Rezervasyon", 3, "Açıklama : Tek seferlik katılım.", "DERS İPTAL EDİLDİ", "salon tarafından iptal edilmiştir.")]
    public void EachRow_ShowsOnlyTheButtonOfItsState(string menu, int days, string item, string button, string? tapped)
    {
        Launch();
        SignIn();
        Go(menu);
        // Zero keeps the page's initial date and does not touch the picker.
        if (days != 0) One<DatePicker>().Date = DateTime.Today.AddDays(days);
        // One<Button> fails unless the row shows exactly one visible button, so a row that shows
        // two states also fails.
        Assert.Equal(button, One<Button>(Row(item)).Text);
        // Reserve and cancel buttons are not tapped, because Launch() marked this test as leaving
        // the server unchanged.
        if (tapped == null) return;
        Tap(button, Row(item));
        // Only the end of the alert is checked; the start can differ from row to row.
        Assert.EndsWith(tapped, Alerts());
    }

    [Fact]
    public void ServerOutOfReach_TheScreenShowsTheFailure()
    {
        Launch();
        SignIn();
        // Stop kills the server and marks it dirty, so the next test's Launch starts a fresh one.
        Api.Stop();
        Go("Ders Rezervasyon");
        Assert.Contains("Sunucuya bağlanılamadı. Lütfen internet bağlantınızı kontrol ediniz.", Screen().Split('\n'));
        // No rows appear, so the failure line replaces the list instead of showing next to a stale
        // one.
        Assert.Empty(All<Cell>());
    }

    [Theory]
    [InlineData(80, 80)]
    [InlineData(99, 1)]
    public void MemberSetting_AnUnknownGymGetsGym1sColours(int gym, int expected) =>
        Assert.Equal(expected, new MemberSetting().GetMemberSetting(gym).Id);

    [Fact]
    public void Base64ToImageSource_ShowsTheEncodedBytes()
    {
        // These bytes are only compared after the round trip; their meaning plays no part.
        byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10 };
        var source = (StreamImageSource)new Base64ToImageSource().Convert(Convert.ToBase64String(png), null, null, null);
        using var read = new MemoryStream();
        // Invoking the source's stream factory and copying its output gives back the bytes the
        // converter decoded.
        source.Stream!(CancellationToken.None).Result.CopyTo(read);
        Assert.Equal(png, read.ToArray());
    }

    [Theory]
    [InlineData(" Deniz ", " Kaya ", "Deniz Kaya")]
    [InlineData("Deniz ", null, "Deniz")]
    [InlineData("", " Kaya", "Kaya")]
    [InlineData(null, null, "")]
    public void UserDto_FullName_JoinsWhatIsGiven(string? name, string? surname, string expected) =>
        Assert.Equal(expected, new UserDto { Name = name, Surname = surname }.FullName);
}
