/*
 * Page that loads the current user's e-wallet list when it is built and shows either the list with
 * its header or a message when the list is empty.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class EcuzdanBakiyeView : ContentPage
{
	public EcuzdanBakiyeView()
	{
		InitializeComponent();		
		// Called after InitializeComponent, so the named controls it sets already exist.
		GetEWalletList();
	}
	private async void geri_Clicked(object sender, EventArgs e)
	{
		await Navigation.PopAsync();
	}

	public void GetEWalletList()
	{
		var response = ServiceManager.EWalletInfo(new EWalletRequest()
		{
			UserId = User.Id,
		}
			, Token.TokenResponse);

		if (response.EWalletDtoList.Count > 0)
		{
			lvEWalletList.BindingContext = response.EWalletDtoList;
			lblMessage.IsVisible = false;
			slHeader.IsVisible = true;
		}
		else
		{
			// On an empty list, the header is hidden and a message is shown in place of the list.
			lblMessage.IsVisible = true;
			slHeader.IsVisible = false;
			lblMessage.Text = "E-cüzdan hesabınız bulunmamaktadır.";
		}
	}
}
