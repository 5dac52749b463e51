/*
 * Loads and shows the drop-in reservations for the user on the date held by dpDate, and lets the
 * user book or cancel a slot from that list. GetRezervationList fetches the list for the picker's
 * date and either binds it to lvReservationList or shows the service message in lblMessage. The
 * previous and next buttons only move the picker date by one day. The save and cancel handlers
 * send the slot id taken from the tapped button, then show the result message and rebind the list
 * from the response.
 */
namespace GallaNix.Views;

public partial class TekDersRezervasyonView : ContentPage
{
    public TekDersRezervasyonView()
    {
        InitializeComponent();

        // Setting the date before the first load makes the initial fetch use today's date.
        dpDate.Date = DateTime.Now;
        GetRezervationList();
    }
    async void geri_Clicked(System.Object sender, System.EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private void DpDate_DateSelected(object sender, DateChangedEventArgs e)
    {
        GetRezervationList();
    }

    private void btnPrivious_Clicked(object sender, EventArgs e)
    {
        // This only changes the picker date; the list is reloaded only if DpDate_DateSelected runs
        // for that change.
        dpDate.Date = dpDate.Date.AddDays(-1);
    }

    private void btnNext_Clicked(object sender, EventArgs e)
    {
        dpDate.Date = dpDate.Date.AddDays(1);
    }
    public void GetRezervationList()
    {
        Bll.Request.DropInReservationListRequest request = new Bll.Request.DropInReservationListRequest()
        {
            MemberId = BLL.Entity.RaldaLixEnum.MemberId,
            UserId = BLL.Entity.User.Id,
            Date = dpDate.Date,
        };

        // The service is called synchronously with the stored token, and the page waits for the
        // response.
        BLL.Response.DropInReservationListResponse response = BLL.Service.ServiceManager.GetDropInReservationOfTheDay(request, BLL.Entity.Token.TokenResponse);

        // Only one of the list and the message label is visible at a time: a failed call hides the
        // list instead of keeping old rows.
        if (response.ResultStatus)
        {
            lblMessage.IsVisible = false;
            lvReservationList.IsVisible = true;

            lvReservationList.BindingContext = response.ReservationList;
        }
        else
        {
            lblMessage.IsVisible = true;
            lvReservationList.IsVisible = false;

            lblMessage.Text = response.ResultMessage;
        }
    }

    private void RezervationInfo_Clicked(object sender, EventArgs e)
    {
        Button btn = (Button)sender;
        // The button's CommandParameter supplies the text shown in the alert.
        DisplayAlert("Bilgi", btn.CommandParameter.ToString(), "Tamam");

    }

    private async void RezervationSave_Clicked(object sender, EventArgs e)
    {
        Button btn = (Button)sender;

        // The slot id is converted from the button's CommandParameter with Convert.ToInt32, so a
        // non-numeric value throws FormatException.
        Bll.Request.SaveDropInReservationListRequest request = new Bll.Request.SaveDropInReservationListRequest
        {
            MemberId = BLL.Entity.RaldaLixEnum.MemberId,
            UserId = BLL.Entity.User.Id,
            DropInDiaryId = Convert.ToInt32(btn.CommandParameter),
            Date = dpDate.Date,
            ProcessType = 1
        };
        BLL.Response.DropInReservationListResponse response = BLL.Service.ServiceManager.SaveDropInReservation(request, BLL.Entity.Token.TokenResponse);

        await DisplayAlert("Bilgi", response.ResultMessage, "Tamam");

        // The list is rebound from the save response and is not fetched again.
        lvReservationList.BindingContext = response.ReservationList;
    }

    private async void RezervationCancel_Clicked(object sender, EventArgs e)
    {
        Button btn = (Button)sender;
        // This request is identical to the save request except that ProcessType is 2 instead of 1.
        Bll.Request.SaveDropInReservationListRequest request = new Bll.Request.SaveDropInReservationListRequest
        {
            MemberId = BLL.Entity.RaldaLixEnum.MemberId,
            UserId = BLL.Entity.User.Id,
            DropInDiaryId = Convert.ToInt32(btn.CommandParameter),
            Date = dpDate.Date,
            ProcessType = 2
        };
        BLL.Response.DropInReservationListResponse response = BLL.Service.ServiceManager.SaveDropInReservation(request, BLL.Entity.Token.TokenResponse);

        await DisplayAlert("Bilgi", response.ResultMessage, "Tamam");

        lvReservationList.BindingContext = response.ReservationList;
    }

    private void CancelInfo_Clicked(object sender, EventArgs e)
    {
        DisplayAlert("Bilgi", "Bu rezervasyonu iptal edemezsiniz.", "Tamam");
    }


    private void lvReservationList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {

    }

    private void GetUserList_Click(object sender, EventArgs e)
    {

    }
}
