/*
 * Loads the signed-in user's current account records once the page is built, then fills the list
 * and three labels with the debt, credit and remaining balance totals. The back button returns to
 * the previous page.
 */
using GallaNix.BLL.Entity;
using GallaNix.BLL.Response;
using GallaNix.BLL.Service;
using GallaNix.Bll.Request;

namespace GallaNix.Views;






public partial class HesabimDetayView : ContentPage

{


    public HesabimDetayView()

	{

        InitializeComponent();

        // Must run after InitializeComponent, because it writes to the named list and labels.
        GetCurrentAccountList();

    }
    
    private async void geri_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    public void GetCurrentAccountList()
    {

        var request = new CurrentAccountInfoRequest()
        {
            UserId = User.Id
        };
        var response = ServiceManager.CurrentAccountInfo(request, Token.TokenResponse);

        lvCurrencyAccountList.BindingContext = response.CurrentAccountList;
        lblPriceTotal.Text = "Borç  : " + response.PriceTotal.ToString() + " ₺";
        lblPaymentTotal.Text = "Alacak  : " + response.PaymentTotal.ToString() + " ₺";
        // The remaining balance is debt minus credit, so 150 and 100 show "Kalan  : 50 ₺".
        lblCurrency.Text = "Kalan  : " + (response.PriceTotal - response.PaymentTotal).ToString() + " ₺";

    }

}
