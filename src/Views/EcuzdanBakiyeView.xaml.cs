using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class EcuzdanBakiyeView : ContentPage
{
	public EcuzdanBakiyeView()
	{
		InitializeComponent();		
		GetEWalletList();
	}
	private async void geri_Clicked(object sender, EventArgs e)
	{
		await Navigation.PopAsync();
	}

	public void GetEWalletList()
	{
		var req = ServiceManager.EWalletInfo(new EWalletRequest()
		{
			UserId = User.Id,
		}
			, Token.TokenResponse);

		if (req.EWalletDtoList.Count > 0)
		{
			lvEWalletList.BindingContext = req.EWalletDtoList;
			lblMessage.IsVisible = false;
			slHeader.IsVisible = true;
		}
		else
		{
			lblMessage.IsVisible = true;
			slHeader.IsVisible = false;
			lblMessage.Text = "E-cüzdan hesabınız bulunmamaktadır.";
		}
	}
}
