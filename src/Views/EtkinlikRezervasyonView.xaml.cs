/*
 * Lists the member's activity reservations and lets the user reserve, cancel or read details
 * through buttons on each row. The list is fetched from ServiceManager when the page is built and
 * again whenever a date is picked, using the member id, user id and stored token. Reserve and
 * cancel send the same request type, with the activity id taken from the button's
 * CommandParameter, show the service's message, then rebind the list to the reservations returned.
 * The info buttons only show alerts.
 */
using System;
using Microsoft.Maui.Controls;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;
using GallaNix.Bll.Request;
using GallaNix.BLL.Response;

namespace GallaNix.Views;

public partial class EtkinlikRezervasyonView : ContentPage
{
    public EtkinlikRezervasyonView()
    {
        // InitializeComponent must run first so that lblMessage and lvActivityList exist before
        // the list is loaded.
        InitializeComponent();
        GetActivityRezervationList();
    }

    private async void geri_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private void DpDate_DateSelected(object sender, DateChangedEventArgs e)
    {
        GetActivityRezervationList();
    }

    public void GetActivityRezervationList()
    {
        var request = new ReservationOfTheActivityListRequest()
        {
            MemberId = RaldaLixEnum.MemberId,
            UserId = User.Id
        };

        var response = ServiceManager.GetReservationOfTheActivity(request, Token.TokenResponse);

        // On success the list is shown and the message hidden, and on failure the reverse, so only
        // one of the two is visible at a time.
        if (response.ResultStatus)
        {
            lblMessage.IsVisible = false;
            lvActivityList.IsVisible = true;
            lvActivityList.BindingContext = response.ReservationOfTheActivityList;
        }
        else
        {
            lblMessage.IsVisible = true;
            lvActivityList.IsVisible = false;
            lblMessage.Text = response.ResultMessage;
        }
    }

    private void RezervationInfo_Clicked(object sender, EventArgs e)
    {
        var button = (Button)sender;
        DisplayAlert("Bilgi", button.CommandParameter.ToString(), "Tamam");
    }

    private async void RezervationSave_Clicked(object sender, EventArgs e)
    {
        var button = (Button)sender;

        // CommandParameter must convert to an int. This handler differs from the cancel handler
        // only in sending ProcessType 1 instead of 2.
        var request = new SaveActivityReservationRequest()
        {
            MemberId = RaldaLixEnum.MemberId,
            UserId = User.Id,
            ActivityId = Convert.ToInt32(button.CommandParameter),
            ProcessType = 1
        };

        var response = ServiceManager.SaveActivityReservation(request, Token.TokenResponse);

        await DisplayAlert("Bilgi", response.ResultMessage, "Tamam");

        // The list is rebound from the save call's response rather than fetched again.
        lvActivityList.BindingContext = response.ReservationOfTheActivityList;
    }

    private async void RezervationCancel_Clicked(object sender, EventArgs e)
    {
        var button = (Button)sender;

        var request = new SaveActivityReservationRequest()
        {
            MemberId = RaldaLixEnum.MemberId,
            UserId = User.Id,
            ActivityId = Convert.ToInt32(button.CommandParameter),
            ProcessType = 2
        };

        var response = ServiceManager.SaveActivityReservation(request, Token.TokenResponse);

        await DisplayAlert("Bilgi", response.ResultMessage, "Tamam");

        lvActivityList.BindingContext = response.ReservationOfTheActivityList;
    }

    private void CancelInfo_Clicked(object sender, EventArgs e)
    {
        DisplayAlert("Bilgi", "Bu rezervasyonu iptal edemezsiniz.", "Tamam");
    }

    private void lvReservationList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
    }
}
