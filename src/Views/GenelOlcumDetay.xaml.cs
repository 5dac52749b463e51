/*
 * Loads one body-size measurement of the current user by id, titles the page with its date, binds
 * the result list to the list view, and pops the page on back.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Response;
using GallaNix.BLL.Service;
using GallaNix.Bll.Request;

namespace GallaNix.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GenelOlcumDetay : ContentPage
	{
		public GenelOlcumDetay(int id)
		{
			InitializeComponent();

			UserBodySizeListResponse result = ServiceManager.GetUserBodySizeList(new UserBodySizeListRequest
			{
				UserId = User.Id,
				UserBodySizeId = id
			}, Token.TokenResponse);

			// Reads element 0, so the returned list must hold at least one entry; the date is
			// formatted as two-digit day and month and four-digit year.
			lblTitle.Text= result.UserBodySizeList[0].Date.ToString("dd.MM.yyyy")+" tarihli ölçüm";

            lvOlcum.BindingContext = result.UserBodySizeList;
        }

		private async void geri_Clicked(object sender, EventArgs e)
		{
            // Returns to the page that pushed this one.
            await Navigation.PopAsync();
        }
	}
}
