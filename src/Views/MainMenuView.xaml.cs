/*
 * Main menu page that greets the signed-in user and pushes a new page onto the navigation stack
 * for each tapped menu item. On construction it sends any pending Firebase token, together with
 * the user's id and the static `Token.TokenResponse`, through `ServiceManager`. It reads shared
 * static state from `User`, `FireBaseToken` and `Token`. The logout handler asks for confirmation,
 * clears the saved password and replaces the window's root page.
 */
using Microsoft.Maui.Storage;
using ZXing.QrCode.Internal;
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;
using Plugin.Firebase.CloudMessaging;

namespace GallaNix.Views;

public partial class MainMenuView : ContentPage
{
    public MainMenuView()
	{
		InitializeComponent();
        lblUser.Text = "Merhaba " + User.Name;

        // Only a non-empty pending token is sent, so an empty token makes no server call.
        if (!string.IsNullOrEmpty(FireBaseToken.Token))
        {
            ServiceManager.RefreshFireBaseToken(new RefreshFireBaseTokenRequest()
            {
                FireBaseToken = FireBaseToken.Token,
                UserId = User.Id
            }, Token.TokenResponse);
            // Clearing the static token means later menu pages skip the check above and do not
            // send the same token again.
            FireBaseToken.Token = string.Empty;
        }
    }

    private async void salongiris_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new SalonGirisView());
    }

    private async void dersrezervasyon_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new DersRezervasyonView());
    }

    private async void etkinlikrezervasyon_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new EtkinlikRezervasyonView());
    }

    private async void tekdersrezervasyon_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new TekDersRezervasyonView());
    }

    private async void antrenmanprogrami_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new AntrenmanProgramiView());
    }

    private async void hesabim_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new HesabimView());
    }

    private async void kisiselantrenman_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new KisiselAntrenmanView());
    }

	private async void mesajlar_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new MesajlarimView());
	}

   
	private async void hizmetler_Tapped(object sender, TappedEventArgs e)
	{
		// The page receives a key built from `RaldaLixEnum.MemberId` plus the suffix "_Sartname".
		await Navigation.PushAsync(new HizmetlerView(RaldaLixEnum.MemberId.ToString() + "_" + "Sartname"));
	}

	private async void shop_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new ShopView());
	}

	private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
	{
		var result = await DisplayAlert("Uyarı", "Çıkmak istediğinizden emin misiniz?", "Tamam", "Vazgeç");


		// `DisplayAlert` returns true only when "Tamam" is chosen, so "Vazgeç" leaves everything
		// as it is.
		if (result == true)
		{
			// The password is cleared from both Preferences and SecureStorage, so neither store
			// keeps it after logout.
			Preferences.Set("user_password", "");
			SecureStorage.Default.Remove("user_password");

			// Replacing the first window's root page with a new `AppShell` drops the whole
			// navigation stack, so Back cannot return to this menu.
			Application.Current!.Windows[0].Page = new AppShell();
		}
	}
}
