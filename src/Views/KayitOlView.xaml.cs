/*
 * Registration page: the save handler checks the form fields in a fixed order and shows only the
 * first failing message. Once every check passes, it sends a save request, uploads any picked
 * photo under the returned user id, and moves to the login page. The image picker fills two fields
 * that the save handler reads, so a photo is only sent if it was picked before saving. A checkbox
 * turns the save button on or off, and two taps open text pages.
 */
namespace GallaNix.Views;

using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

public partial class KayitOlView : ContentPage
{
	/// <summary>
	/// Set by btnSelectImage_Clicked and read by Button_Clicked when the image is uploaded.
	/// </summary>
	private string extension = "";
	/// <summary>
	/// Stays empty until an image is picked, and the upload is skipped while it is empty.
	/// </summary>
	private string base64 = "";
	public KayitOlView()
	{
		this.InitializeComponent();
	}

    private async void geri_don_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new LoginView());
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
        // A SelectedIndex of -1 means the picker has no choice yet.
        if (UserRegistrationType.SelectedIndex == -1)
        {
            DisplayAlert("Uyarı", $"Lütfen Kayıt Amacınız Bölümünü Seçiniz.", "Tamam");
        }
        else if (string.IsNullOrEmpty(Name.Text))
        {
            DisplayAlert("Uyarı", $"Lütfen Adınızı Giriniz.", "Tamam");
        }
        else if (string.IsNullOrEmpty(Surname.Text))
        {
            DisplayAlert("Uyarı", $"Lütfen Soyadınızı Giriniz.", "Tamam");
        }
		else if (string.IsNullOrEmpty(Email.Text))
		{
			DisplayAlert("Uyarı", $"Lütfen Mail Adresinizi Giriniz.", "Tamam");
		}
		else if (!Regex.IsMatch(Email.Text, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase))
		{
			DisplayAlert("Uyarı", $"Lütfen Geçerli Bir Mail Adresinizi Giriniz.", "Tamam");
		}
		else if (string.IsNullOrEmpty(Password.Text))
		{
			DisplayAlert("Uyarı", $"Lütfen Yeni şifrenizi Giriniz.", "Tamam");
		}
		else if (Password.Text.Length < 6)
		{
			DisplayAlert("Uyarı","Şifreniz en az 6 karakter olmalı","Tamam");
		}
		else if (string.IsNullOrEmpty(ConfirmPassword.Text))
		{
			DisplayAlert("Uyarı", $"Lütfen Şife Tekrarını Giriniz.", "Tamam");
		}
		else if (ConfirmPassword.Text != Password.Text)
		{
			DisplayAlert("Uyarı", $"Yeni Şifreniz ile Şifte Tekrarınız aynı değil.", "Tamam");
		}
		else
		{
			var response = ServiceManager.SaveUser(new SaveUserRequest()
			{
                Name = Name.Text,
                Surname = Surname.Text,
                Email = Email.Text,
                Password = Password.Text,
                Gender = 2,
				UserRegistrationTypeId = UserRegistrationType.SelectedIndex + 1,
                MemberId = RaldaLixEnum.MemberId
            });

			// The upload needs response.Id, so it can only run after the user record has been
			// saved.
			if (response.ResultStatus && !string.IsNullOrEmpty(base64))
            {
                ServiceManager.SaveNewUserImage(new SaveUserImageRequest()
                {
                    Base64 = base64,
                    UserId = response.Id,
					Extension = extension
                });
            }

			if (response.ResultStatus)
			{
                DisplayAlert("Tebrikler", "Kullanıcı kaydınız alınmıştır. Aktivasyon linki gelen kutunuza iletildi. Lütfen hesabınızı aktive ediniz.", "Tamam");
				await Navigation.PushAsync(new LoginView());				
            }
			else
			{
                DisplayAlert("Uyarı", response.ResultMessage, "Tamam");
            }
		}
    }

    private void uyesozlesme_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
		// Follows the checkbox, so saving is possible only while the agreement is checked.
		if (uyesozlesme.IsChecked)
		{
			btnSave.IsEnabled = true;
		}
        else
		{
			btnSave.IsEnabled = false;
		}
    }

    private async void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        await Navigation.PushAsync(new WebView("Üyelik Sözleşmesi",RaldaLixEnum.MemberId.ToString()));
    }

    private async void TapGestureRecognizer_Tapped_1(object sender, TappedEventArgs e)
    {
        // The second argument repeats MemberId around an underscore, so a MemberId of 5 gives
        // "5_5".
        await Navigation.PushAsync(new WebView("Aydınlatma Metni",RaldaLixEnum.MemberId.ToString()+"_"+RaldaLixEnum.MemberId.ToString()));
    }

	private async void btnSelectImage_Clicked(object sender, EventArgs e)
	{
		var result = await FilePicker.PickAsync(new PickOptions
		{
			PickerTitle = "Lütfen resim seçiniz...",
			FileTypes = FilePickerFileType.Images,
		});
		if (result != null)
		{
			using var stream = await result.OpenReadAsync();
			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);

				byte[] image = memoryStream.ToArray();
				base64 = Convert.ToBase64String(image);

				// GetExtension keeps the leading dot, so "photo.JPG" gives ".JPG", which becomes
				// "JPG" here.
				extension = Path.GetExtension(result.FullPath).Replace(".", "");
			}

			// Resmi göster
			userImage.Source = ImageSource.FromStream(_ => result.OpenReadAsync());
		}
    }
}
