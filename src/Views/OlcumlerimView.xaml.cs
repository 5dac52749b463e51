/*
 * Menu page that pops itself when its back button is clicked, and whose two taps push the general
 * or physiotherapy measurement pages.
 */
using GallaNix.BLL.Entity;

namespace GallaNix.Views;

public partial class OlcumlerimView : ContentPage
{
    public OlcumlerimView()
    {
        InitializeComponent();
    }

    private async void geri_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    /// <summary>
    /// Pushing leaves this page underneath, so a pop on the new page returns here.
    /// </summary>
    private async void genelolcum_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new GenelOlcumView());
    }

    private async void fizyoterapiolcum_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new FizyoterapiOlcumView());
    }
}
