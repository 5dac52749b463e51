/*
 * Builds a page for one physiotherapy measurement: fetches the list for the given id, titles it
 * with the first entry's date and binds the list.
 */
using Microsoft.Maui.Controls;
using GallaNix.BLL.Response;
using GallaNix.Views;


namespace GallaNix.Views;

public partial class FizyoterapiOlcumDetayView : ContentPage
{
    public FizyoterapiOlcumDetayView(int id)
    {
        InitializeComponent();

        // Synchronous call that reads the static user id and stored token, so both must be set
        // before this page opens.
        PhysiotherapistListResponse result = GallaNix.BLL.Service.ServiceManager.GetPhysiotherapistList(new Bll.Request.PhysiotherapistListRequest
        {
            UserId = GallaNix.BLL.Entity.User.Id,
            PhysiotherapistId = id

        }, GallaNix.BLL.Entity.Token.TokenResponse);

        lblTitle.Text = result.PhysiotherapistList[0].Date.ToString("dd.MM.yyyy") + " tarihli ölçüm";

        lvOlcum.BindingContext = result.PhysiotherapistList;
    }
}
