/*
 * Handles the login page: if Preferences holds a non-empty email when the page is built, the saved
 * password is read and sign-in starts without user input. Otherwise the user's typed email and
 * password start the same LoginControl path. LoginControl gets a token from ServiceManager and
 * uses it to load the user. Only for an activated user does it save the credentials, request the
 * notification permission, fetch a Firebase token and open the main menu. Failures show as alerts
 * on this page.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;
using CommunityToolkit.Maui;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui.Storage;
using Color = Microsoft.Maui.Graphics.Color;
using Plugin.Firebase.CloudMessaging;

namespace GallaNix.Views;

public partial class LoginView : ContentPage
{
    /// <summary>
    /// Asks for POST_NOTIFICATIONS at runtime on Android 13 (API 33) and later; on earlier versions
    /// the returned array is empty.
    /// </summary>
    public class GallaNixPermission : Permissions.BasePlatformPermission
    {
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions
        {
            get
            {
                var permissions = new List<(string androidPermission, bool isRuntime)>();

                if (OperatingSystem.IsAndroidVersionAtLeast(33))
                    permissions.Add(("android.permission.POST_NOTIFICATIONS", true));

                return permissions.ToArray();
            }
        }
    }
    public LoginView()
    {
        InitializeComponent();

        // A blank stored email counts as none, so the form is left for manual entry.
        if (Preferences.ContainsKey("user_email") && !string.IsNullOrEmpty(Preferences.Get("user_email", "").ToString()))
        {
            SignInWithStoredCredentials(Preferences.Get("user_email", "").ToString());
        }
    }

    private async void SignInWithStoredCredentials(string email)
    {
        string password = null;
        try
        {
            // A password kept in Preferences is moved into SecureStorage and removed from
            // Preferences before the read below, so either location yields the password.
            if (Preferences.ContainsKey("user_password"))
            {
                var stored = Preferences.Get("user_password", "");
                Preferences.Remove("user_password");
                if (!string.IsNullOrEmpty(stored))
                    await SecureStorage.Default.SetAsync("user_password", stored);
            }
            password = await SecureStorage.Default.GetAsync("user_password");
        }
        catch (Exception)
        {
            password = null;
        }

        if (!string.IsNullOrEmpty(password))
        {
            LoginControl(email, password);
        }
        else
        {
            EMail.Text = email;
        }
    }

    private async void KayitOl_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new KayitOlView());
    }

    private async void Kesfet_Clicked(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(EMail.Text) || string.IsNullOrEmpty(Sifre.Text))
        {
            await DisplayAlert("Uyarı", "E-mail ve Şifre Bilgisini Giriniz.", "Tamam");
        }
        else
        {
            LoginControl(EMail.Text, Sifre.Text);
        }
    }

    private async void SifremiUnuttum_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new SifremiUnuttumView());
    }


    private async void LoginControl(string email, string password)
    {
        // The token is kept in the shared Token.TokenResponse and passed to FindUser, so it must
        // be fetched first.
        Token.TokenResponse = ServiceManager.GetToken(new Bll.Request.TokenRequest
        {
            Password = password,
            Email = email,
            MemberId = RaldaLixEnum.MemberId
        });

        if (Token.TokenResponse.ResultStatus)
        {
            User.Set(ServiceManager.FindUser(new Bll.Request.FindUserRequest()
            {
                Password = password,
                Email = email,
                MemberId = RaldaLixEnum.MemberId
            }, Token.TokenResponse
            ));


            // Credentials are saved only on the activated branch, so a first sign-in to an
            // unactivated account stores nothing for automatic sign-in.
            if (User.UserActivationStatus == false)
            {
                await DisplayAlert("Uyarı", "Lütfen Aktivasyon Mailini Onaylayınız", "Tamam");
            }
            else
            {
                Preferences.Set("user_email", email);
                await SecureStorage.Default.SetAsync("user_password", password);

                await Permissions.RequestAsync<GallaNixPermission>();

                // The Firebase token is fetched after the permission request and stored in
                // FireBaseToken.Token before navigating.
                await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();
                FireBaseToken.Token = await CrossFirebaseCloudMessaging.Current.GetTokenAsync();

                await Navigation.PushAsync(new MainMenuView());
            }
        }
        else
        {
            // A failed token request shows the service's ResultMessage.
            await DisplayAlert("Uyarı", Token.TokenResponse.ResultMessage, "Tamam");
        }
    }
}
