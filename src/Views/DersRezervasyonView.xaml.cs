/*
 * Shows one day's class reservations and lets the user book, cancel or read information on each
 * one. The constructor sets dpDate to today and loads that day. The previous and next buttons only
 * move dpDate by a day, and reloading is left to DpDate_DateSelected. Each server call blocks the
 * UI thread until its reply arrives. The buttons carry either a class diary id or the text to
 * display in CommandParameter.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class DersRezervasyonView : ContentPage
{
    public DersRezervasyonView()
    {
        InitializeComponent();

        // Set before the first load because the request reads dpDate.Date.
        dpDate.Date = DateTime.Now;
        GetRezervationList();
    }

    private void DpDate_DateSelected(object sender, DateChangedEventArgs e)
    {
        GetRezervationList();
    }

    private void btnPrivious_Clicked(object sender, EventArgs e)
    {
        // Only changes the date; nothing is reloaded here.
        dpDate.Date = dpDate.Date.AddDays(-1);
    }

    private void btnNext_Clicked(object sender, EventArgs e)
    {
        dpDate.Date = dpDate.Date.AddDays(1);
    }

    public void GetRezervationList()
    {
        var response = ServiceManager.GetReservationOfTheDay(new ReservationListRequest()
        {
            MemberId = RaldaLixEnum.MemberId,
            UserId = User.Id,
            Date = dpDate.Date
        }, Token.TokenResponse);

        // A null list counts as empty because null?.Count > 0 is false. Both a null and an empty
        // list therefore show the message instead.
        if (response.ResultStatus && response.ReservationList?.Count > 0)
        {
            lblMessage.IsVisible = false;
            lvReservationList.IsVisible = true;
            lvReservationList.BindingContext = response.ReservationList;
        }
        else
        {
            lblMessage.IsVisible = true;
            lvReservationList.IsVisible = false;
            // A successful reply with no classes shows the fixed no-class text; a failed one shows
            // the message from the server or from ApiHelper.
            lblMessage.Text = response.ResultStatus ? "Bu güne ait ders bulunmamaktadır." : response.ResultMessage;
        }
    }

    private void RezervationInfo_Clicked(object sender, EventArgs e)
    {
        Button btn = (Button)sender;
        DisplayAlert("Bilgi", btn.CommandParameter.ToString(), "Tamam");
    }

    private void RezervationSave_Clicked(object sender, EventArgs e)
    {
        SaveReservation((Button)sender, 1);
    }

    private void RezervationCancel_Clicked(object sender, EventArgs e)
    {
        SaveReservation((Button)sender, 2);
    }

    /// <summary>
    /// The server call runs synchronously; only the alert is awaited. Convert.ToInt32 turns a null
    /// CommandParameter into 0 and the string "42" into 42. The message is shown whatever the
    /// outcome, and the list is rebound only when the reply carries one, so a failure leaves the
    /// old list on screen.
    /// </summary>
    private async void SaveReservation(Button btn, int processType)
    {
        var response = ServiceManager.SaveReservation(new SaveReservationRequest()
        {
            MemberId = RaldaLixEnum.MemberId,
            UserId = User.Id,
            ClassDiaryId = Convert.ToInt32(btn.CommandParameter),
            Date = dpDate.Date,
            ProcessType = processType,
            RecordUserId = User.Id
        }, Token.TokenResponse);

        await DisplayAlert("Bilgi", response.ResultMessage, "Tamam");

        if (response.ReservationList != null)
        {
            lvReservationList.BindingContext = response.ReservationList;
        }
    }

    private void CancelInfo_Clicked(object sender, EventArgs e)
    {
        DisplayAlert("Bilgi", "Bu rezervasyonu iptal edemezsiniz.", "Tamam");
    }
}
