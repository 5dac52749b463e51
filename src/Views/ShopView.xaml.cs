/*
 * Loads the member's stock list once, on construction, and shows it under a header or shows a
 * message instead.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class ShopView : ContentPage
{
    public ShopView()
    {
        InitializeComponent();
        GetStockList();
    }

    public void GetStockList()
    {
        var response = ServiceManager.GetStockList(new ServiceRequest()
        {
            MemberId = RaldaLixEnum.MemberId
        }, Token.TokenResponse);

        if (response.ResultStatus && response.StockList?.Count > 0)
        {
            lblMessage.IsVisible = false;
            slHeader.IsVisible = true;
            lvStockList.BindingContext = response.StockList;
        }
        else
        {
            lblMessage.IsVisible = true;
            slHeader.IsVisible = false;
            // On success with no items the label becomes visible with whatever Text it already
            // had, since only a failure sets Text.
            if (!response.ResultStatus)
                lblMessage.Text = response.ResultMessage;
        }
    }
}
