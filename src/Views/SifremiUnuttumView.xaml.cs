/*
 * Sends a password-reset request for the entered email without a token, shows the reply, and goes
 * back to the previous page only on success.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class SifremiUnuttumView : ContentPage
{
    public SifremiUnuttumView()
    {
        InitializeComponent();
    }

    private async void btnSend_Clicked(object sender, EventArgs e)
    {
        // Only emptiness is checked; any non-empty text is sent as the address.
        if (string.IsNullOrEmpty(Email.Text))
        {
            await DisplayAlert("Uyarı", "Lütfen Mail Adresinizi Giriniz.", "Tamam");
            return;
        }

        var response = ServiceManager.ForgotPassword(new ForgotPasswordRequest()
        {
            Email = Email.Text,
            MemberId = RaldaLixEnum.MemberId
        });

        if (response.ResultStatus)
        {
            await DisplayAlert("Bilgi", response.ResultMessage, "Tamam");
            await Navigation.PopAsync();
        }
        else
        {
            await DisplayAlert("Uyarı", response.ResultMessage, "Tamam");
        }
    }
}
