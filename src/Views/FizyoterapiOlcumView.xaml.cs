/*
 * Shows the current user's physiotherapy measurements as a list, loaded once when the page is
 * built, and opens a detail page for a tapped entry.
 */
namespace GallaNix.Views;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;
using GallaNix.Bll.Request;

public partial class FizyoterapiOlcumView : ContentPage
{
    public FizyoterapiOlcumView()
    {
        InitializeComponent();
        // Runs after InitializeComponent because it sets properties on the named controls that
        // call creates.
        GetBodySizeList();
    }

    public void GetBodySizeList()
    {
        var Response = ServiceManager.GetPhysiotherapistList(new PhysiotherapistListRequest { UserId = User.Id }, Token.TokenResponse);

        // An empty result hides the header and shows a message, so exactly one of the two is
        // visible.
        if (Response.PhysiotherapistList.Count > 0)
        {
            lvOlcumList.BindingContext = Response.PhysiotherapistList;
            lblMessage.IsVisible = false;
            slHeader.IsVisible = true;
        }
        else
        {
            lblMessage.IsVisible = true;
            slHeader.IsVisible = false;
            lblMessage.Text = "Fizyoterapi ölçümü bulunmamaktadır.";
        }
    }

    void lvOlcumList_ItemTapped(System.Object sender, Microsoft.Maui.Controls.ItemTappedEventArgs e)
    {
        var item = e.Item as Bll.Dto.PhysiotherapistDto;
        // The detail page receives only the tapped item's Id.
        Navigation.PushAsync(new FizyoterapiOlcumDetayView(item.Id));
    }
}
