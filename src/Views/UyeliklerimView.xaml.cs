/*
 * Loads the user's subscriptions and private lessons once, on construction, and shows each list or
 * its own empty message.
 */
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

public partial class UyeliklerimView : ContentPage
{
    public UyeliklerimView()
    {
        InitializeComponent();
        GetAccountInfo();
    }

    public void GetAccountInfo()
    {
        var response = ServiceManager.AccountInfo(new UserRequest()
        {
            UserId = User.Id
        }, Token.TokenResponse);

        if (response.ResultStatus)
        {
            lblMessage.IsVisible = false;
            slHeader.IsVisible = true;

            // Each list decides its own section, and null counts as empty. A success with no
            // subscriptions but some lessons shows the subscription message beside the lesson
            // list.
            bool hasSubscription = response.UserSubscriptionList?.Count > 0;
            lvSubscriptionList.BindingContext = response.UserSubscriptionList;
            slSubscription.IsVisible = hasSubscription;
            lblSubscriptionMessage.IsVisible = !hasSubscription;

            bool hasPrivateLesson = response.PrivateLessonList?.Count > 0;
            lvPrivateLessonList.BindingContext = response.PrivateLessonList;
            slPrivateLesson.IsVisible = hasPrivateLesson;
            lblPrivateLessonMessage.IsVisible = !hasPrivateLesson;
        }
        else
        {
            lblMessage.IsVisible = true;
            slHeader.IsVisible = false;
            lblMessage.Text = response.ResultMessage;
        }
    }
}
