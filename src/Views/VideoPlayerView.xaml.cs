/*
 * Builds an embed address from the given video id for the page's player, and the back button pops
 * this page off the navigation stack.
 */
namespace GallaNix.Views;

public partial class VideoPlayerView : ContentPage
{
	public VideoPlayerView(string videoId)
	{
		InitializeComponent();
        videoPlayer.Source = $"https://www.youtube-nocookie.com/embed/{videoId}";
    }


    private async void geri_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
