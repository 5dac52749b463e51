/*
 * Fetches the current user's body-size records when the page is built and shows them in a list
 * under a header, or shows a message when there are none; tapping a record opens its detail page.
 */
using CommunityToolkit.Maui.Alerts;
using GallaNix.BLL.Entity;
using GallaNix.Bll.Dto;
using GallaNix.Bll.Request;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class GenelOlcumView : ContentPage
{
    public GenelOlcumView()
    {
        InitializeComponent();
        GetBodySizeList();
    }

    public void GetBodySizeList()
    {
        var userBodySizeListResponse = ServiceManager.GetUserBodySizeList(new UserBodySizeListRequest { UserId = User.Id }, Token.TokenResponse);

        // An empty list hides the header and shows the message instead.
        if (userBodySizeListResponse.UserBodySizeList.Count > 0)
        {
            lblMessage.IsVisible = false;
            slHeader.IsVisible = true;
            lvOlcumList.BindingContext = userBodySizeListResponse.UserBodySizeList;
        }
        else
        {
            lblMessage.IsVisible = true;
            slHeader.IsVisible = false;
            lblMessage.Text = "Henüz girilen bir veri yok";
        }
    }

    private void lvOlcumList_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        var secilenOlcum = e.Item as UserBodySizeDto;
        // The record's Id is pushed as a detail page, so going back returns to this list.
        Navigation.PushAsync(new GenelOlcumDetay(secilenOlcum.Id));
    }
}
