/*
 * Shows a message page that either composes a new message or displays an existing one. An id of
 * zero opens an empty form with the send button visible. Any other id hides sending and loads that
 * message's subject and text through the service. Sending requires both fields to be filled and
 * saves the message with the current user as sender.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class YeniMesajView : ContentPage
{
    private async void geri_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    public YeniMesajView(int id, int type)
    {
        InitializeComponent();
        if (id == 0)
        {

            btnSend.IsVisible = true;
        }
        else
        {
            btnSend.IsVisible = false;
            var response = ServiceManager.MessageDetail(new MessageRequest
            {
                Id = id
            }, Token.TokenResponse);

            txtSubject.Text = response.MessageDto.Subject;
            txtExplanation.Text = response.MessageDto.Explanation;
            // A message is marked as read only when it is still unread and type is 1; any other
            // type just displays it.
            if (!response.MessageDto.IsRead && type == 1)
                ServiceManager.UpdateReadStatus(id, Token.TokenResponse);
        }

    }

    private async void btnSend_Clicked(object sender, EventArgs e)
    {

        if (string.IsNullOrEmpty(txtSubject.Text))
        {
            DisplayAlert("Uyarı", "Mesaj konusunu boş bırakamazsınız.", "Tamam");
            return;
        }

        if (string.IsNullOrEmpty(txtExplanation.Text))
        {
            DisplayAlert("Uyarı", "Mesaj içeriğini boş bırakamazsınız.", "Tamam");
            return;
        }


        var response = ServiceManager.SaveMessage(new SaveMessageRequest
        {
            SenderId = User.Id,
            Subject = txtSubject.Text,
            Explanation = txtExplanation.Text
        }, Token.TokenResponse);

        if (response.ResultStatus)
        {

            DisplayAlert("Tebrikler", "Mesajınız gönderilmiştir.", "Tamam");

            // The page closes only after a successful save; on failure the form stays open with
            // the typed text.
            await Navigation.PopAsync();

        }
        else
        {
            DisplayAlert("Hata!!!", response.ResultMessage, "Tamam");
        }
    }
}
