/*
 * Shows the member's messages in two switchable panels, each filled by a call to
 * ServiceManager.GetMessageList. The constructor opens the incoming panel first. The two tab
 * buttons call getIncomingMessage or getOutgoingMessage, which recolor both buttons, swap panel
 * visibility and refetch the list on every switch. Tapping a message or the new-message button
 * pushes YeniMesajView with a message Id and a mode number.
 */
using GallaNix.Bll.Request;
using GallaNix.Bll.Dto;
using GallaNix.BLL.Response;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;
using Microsoft.Maui.Graphics.Converters;

namespace GallaNix.Views;

public partial class MesajlarimView : ContentPage
{
	public MesajlarimView()
	{
		// Must run before getIncomingMessage, because the named controls it touches are only
		// assigned by InitializeComponent.
		InitializeComponent();
		getIncomingMessage();
	}
	void getIncomingMessage()
	{
		ColorTypeConverter converter = new ColorTypeConverter();
        // The active tab gets the first color and the inactive one the second; getOutgoingMessage
        // swaps them.
        btnIncoming.BackgroundColor = (Color)converter.ConvertFromInvariantString("#e73742");
        btnOutgoing.BackgroundColor = (Color)converter.ConvertFromInvariantString("#acb0b5");
        slIncomingMessage.IsVisible = true;
        slOutgoingMessage.IsVisible = false;
        // Type 3 selects this panel's list, versus Type 4 in getOutgoingMessage. The call returns
        // its result directly, so the page waits for it.
        MessageListRequest request = new MessageListRequest { MemberId = RaldaLixEnum.MemberId, UserId = User.Id, Type = 3 };
        MessageListResponse result = ServiceManager.GetMessageList(request, Token.TokenResponse);
        // An empty list shows the placeholder label and hides the column header instead of binding
        // nothing.
        if (result.MessageList.Count == 0)
        {
            lblIncomingMessage.IsVisible = true;
            slIncomingHeader.IsVisible = false;
        }
        else
        {
            lblIncomingMessage.IsVisible = false;
            slIncomingHeader.IsVisible = true;
            lvIncomingMesajList.BindingContext = result.MessageList;
        }
    }
    void getOutgoingMessage()
    {
        ColorTypeConverter converter = new ColorTypeConverter();
        btnIncoming.BackgroundColor = (Color)converter.ConvertFromInvariantString("#acb0b5");
        btnOutgoing.BackgroundColor = (Color)converter.ConvertFromInvariantString("#e73742");
        slOutgoingMessage.IsVisible = true;
        slIncomingMessage.IsVisible = false;
        MessageListRequest request = new MessageListRequest { MemberId = RaldaLixEnum.MemberId, UserId = User.Id, Type = 4 };
        MessageListResponse result = ServiceManager.GetMessageList(request, Token.TokenResponse);
        if (result.MessageList.Count == 0)
        {
            lblOutgoingMessage.IsVisible = true;
            slOutgoingHeader.IsVisible = false;
        }
        else
        {
            lblOutgoingMessage.IsVisible = false;
            slOutgoingHeader.IsVisible = true;
            lvOutgoingMesajList.BindingContext = result.MessageList;
        }
    }
    private async void btnNewMessage_Clicked(object sender, EventArgs e)
	{
		// A new message has no source, so it passes 0 for both the Id and the mode.
		await Navigation.PushAsync(new YeniMesajView(0,0));
	}
    private async void lvIncomingMesajList_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        MessageDto messageDto = e.Item as MessageDto;
		// Mode 1 marks a message opened from the incoming list; the outgoing handler passes 2.
		await Navigation.PushAsync(new YeniMesajView(messageDto.Id,1));
    }
    private async void lvOutgoingMesajList_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        MessageDto messageDto = e.Item as MessageDto;
        await Navigation.PushAsync(new YeniMesajView(messageDto.Id, 2));
    }
    private void btnOutgoing_Clicked(object sender, EventArgs e)
    {
        getOutgoingMessage();
	}
    private void btnIncoming_Clicked(object sender, EventArgs e)
    {
        getIncomingMessage();
    }
}
