/*
 * Shows the reservation list fetched through ServiceManager for a status flag, loading status true
 * at construction and reloading whenever a radio button becomes checked.
 */
using GallaNix.BLL.Entity;
using GallaNix.Bll.Request;
using GallaNix.BLL.Response;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class RezervasyonlarimView : ContentPage
{
	public RezervasyonlarimView()
	{
		InitializeComponent();
        GetRezervationList(true);
    }

    public void GetRezervationList(bool status)
    {
        ReservationListResponse reservationListResponse = ServiceManager.GetRezervationList(new ReservationListRequest { MemberId = RaldaLixEnum.MemberId, UserId = User.Id, Status = status }, Token.TokenResponse);
        // Each call replaces the list's binding context with the newly fetched report list.
        lvReservationList.BindingContext = reservationListResponse.ClassTrackingReportList;
    }

    private void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // CheckedChanged also fires on unchecking, so e.Value stops a second reload.
        if (e.Value) GetRezervationList(true);
    }

    private void RadioButton_CheckedChanged_1(object sender, CheckedChangedEventArgs e)
    {
        if (e.Value) GetRezervationList(false);
    }
}
