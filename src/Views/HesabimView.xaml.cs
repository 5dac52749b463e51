/*
 * Account menu page where each tap handler opens a sub-page on the navigation stack, plus a
 * confirmed account-removal flow. Removal calls the service with the user id and token. On success
 * it blanks the stored credentials and swaps the window's root page for a new shell before showing
 * a notice.
 */
using CommunityToolkit.Maui.Behaviors;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;
using Microsoft.Maui.Controls;
using Plugin.Firebase.CloudMessaging;

namespace GallaNix.Views;

public partial class HesabimView : ContentPage
{
	public HesabimView()
	{		
		InitializeComponent();
	}

	/// <summary>
	/// Each tap builds a new page instance, so repeated taps push separate copies.
	/// </summary>
	private async void sifremidegistir_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new SifremiDegistirView());
	}

	private async void profilbilgilerim_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new ProfilBilgilerimView());
	}

	private async void uyeliklerim_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new UyeliklerimView());
	}

	private async void ecuzdan_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new EcuzdanBakiyeView());
	}

	private async void hesabim_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new HesabimDetayView());
	}

	private async void olcumlerim_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new OlcumlerimView());
	}

	private async void rezervasyonlarim_Tapped(object sender, TappedEventArgs e)
	{
		await Navigation.PushAsync(new RezervasyonlarimView());
	}


	private async void UyeliktenCik_Tapped(object sender, TappedEventArgs e)
	{
		// Only the "EVET" choice returns true; "Vazgeç" leaves everything unchanged.
		bool answer = await DisplayAlert("Uyarı", "Üyeliğinizi silmek istediğinizden eminmisiniz.", "EVET", "Vazgeç");

		if (answer)
		{
			var response = ServiceManager.UserDelete(User.Id, Token.TokenResponse);
			if (response.ResultStatus)
			{
				// Blanking these saved values overwrites the stored credentials.
				Microsoft.Maui.Storage.Preferences.Set("user_email", "");
				Microsoft.Maui.Storage.Preferences.Set("user_password", "");
                
				// Replacing the root page drops the whole navigation stack, including this page.
				Application.Current!.Windows[0].Page = new AppShell();
				// The alert is raised on the new root page and not awaited.
				_ = Application.Current.Windows[0].Page!.DisplayAlert("Bilgi", "Üyeliğiniz silinmiştir. Tekrar üye olmak için üye kayıt formunu kullanabilirsiniz.", "Tamam");
			}
			else
			{
				await DisplayAlert("Bilgi", "Hata Meydana Geldi.", "Tamam");
			}
		}
	}
}
