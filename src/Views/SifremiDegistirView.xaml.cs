/*
 * Changes the signed-in user's password after local checks, then stores the new password in
 * SecureStorage and leaves the page.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class SifremiDegistirView : ContentPage
{
    public SifremiDegistirView()
    {
        InitializeComponent();
    }

    private async void btnSave_Clicked(object sender, EventArgs e)
    {
        // Checks run in order and stop at the first failure: old password present, new one present
        // and at least 6 characters, then a confirmation present and equal to it. For example,
        // "abc12" fails on length before the confirmation is looked at.
        if (string.IsNullOrEmpty(OldPassword.Text))
        {
            DisplayAlert("Uyarı", "Lütfen Eski Şifrenizi Giriniz.", "Tamam");
        }
        else if (string.IsNullOrEmpty(Password.Text))
        {
            DisplayAlert("Uyarı", "Lütfen Yeni şifrenizi Giriniz.", "Tamam");
        }
        else if (Password.Text.Length < 6)
        {
            DisplayAlert("Uyarı", "Şifreniz en az 6 karakter olmalı", "Tamam");
        }
        else if (string.IsNullOrEmpty(ConfirmPassword.Text))
        {
            DisplayAlert("Uyarı", "Lütfen Şife Tekrarını Giriniz.", "Tamam");
        }
        else if (ConfirmPassword.Text != Password.Text)
        {
            DisplayAlert("Uyarı", "Yeni Şifreniz ile Şifte Tekrarınız aynı değil.", "Tamam");
        }
        else
        {
            var response = ServiceManager.ChangePassword(new ChangePasswordRequest()
            {
                UserId = User.Id,
                OldPassword = OldPassword.Text,
                NewPassword = Password.Text
            }, Token.TokenResponse);

            if (response.ResultStatus)
            {
                // The copy under user_password is updated only after the server accepts the
                // change, so a rejected change keeps the old stored value.
                await SecureStorage.Default.SetAsync("user_password", Password.Text);
                await DisplayAlert("Bilgi", response.ResultMessage, "Tamam");
                await Navigation.PopAsync();
            }
            else
            {
                DisplayAlert("Uyarı", response.ResultMessage, "Tamam");
            }
        }
    }
}
