/*
 * Shows one program training's details: the constructor fetches the record by id with the stored
 * token, fills the labels, and shows the play button only when a video id exists, which the play
 * handler then hands to the video page.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class AntrenmanProgramıDetayView : ContentPage
{
    public AntrenmanProgramıDetayView(int id)
    {
        InitializeComponent();

        var request = new ProgramTrainingRequest
        {
            Id = id
        };

        // The result is used directly in the constructor, so the labels are filled before the page
        // is shown.
        var resp = ServiceManager.ProgramTrainingDetail(request, Token.TokenResponse);

        lblProgramName.Text = resp.ProgramTrainingDto.ProgramName;
        lblTrainingSubjectName.Text = resp.ProgramTrainingDto.TrainingSubjectName;
        lblTrainingVideoName.Text = resp.ProgramTrainingDto.TrainingVideoName;
        lblExplanation.Text = resp.ProgramTrainingDto.Explanation;

        // Hiding the button for a null or empty id keeps btnPlay_Clicked from reading an unset
        // CommandParameter.
        if (string.IsNullOrEmpty(resp.ProgramTrainingDto.VideoId))
        {
            btnPlay.IsVisible = false;
        }
        else
        {
            btnPlay.IsVisible = true;
            btnPlay.CommandParameter = resp.ProgramTrainingDto.VideoId;
        }
    }

    async void geri_Clicked(System.Object sender, System.EventArgs e)
    {
        await Navigation.PopAsync();
    }

    async void btnPlay_Clicked(System.Object sender, System.EventArgs e)
    {
        // CommandParameter holds the VideoId stored by the constructor.
        await Navigation.PushAsync(new VideoPlayerView(btnPlay.CommandParameter.ToString()));
    }
}
