/*
 * Loads the current user's video list from ServiceManager when the page is built, using User.Id
 * and Token.TokenResponse. The page then shows either the list or a message. Tapping an item with
 * a URL pushes a VideoPlayerView for it.
 */
using Microsoft.Maui.Graphics;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;
using GallaNix.BLL.Helper;
using GallaNix.Bll.Request;
using GallaNix.Bll.Dto;
using GallaNix.BLL.Response;

namespace GallaNix.Views;

public partial class KisiselAntrenmanView : ContentPage
{
    public KisiselAntrenmanView()
    {
        InitializeComponent();

        // Runs inside the constructor, and the service call is not awaited, so the list is loaded
        // before the page appears.
        GetUserVideoList();

    }

    private async void geri_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();

    }

    public void GetUserVideoList()
    {
        var request = new UserVideoListRequest
        {
            UserId = User.Id,
        };

        var response = ServiceManager.GetUserVideoList(request, Token.TokenResponse);

        // A list with at least one item shows the header and list. An empty list hides the header
        // and shows the message instead.
        if (response.UserVideoList.Count > 0)
        {
            lvUserVideoList.BindingContext = response.UserVideoList;
            lblMessage.IsVisible = false;
            slHeader.IsVisible = true;
        }
        else
        {
            lblMessage.IsVisible = true;
            slHeader.IsVisible = false;
            lblMessage.Text = "Kişisel antrenman programı bulunmamaktadır.";
        }


    }

    private async void lvUserVideoList_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        UserVideoDto selectedVideo= e.Item as UserVideoDto;

        // Tapping an item whose Url is null or empty does nothing.
        if(!string.IsNullOrEmpty(selectedVideo.Url))
        {
        await Navigation.PushAsync(new VideoPlayerView(selectedVideo.Url));
        }

    }
}
