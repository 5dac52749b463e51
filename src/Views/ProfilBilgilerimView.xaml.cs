/*
 * A profile page fetches the current user's details from ServiceManager when it is built, fills
 * the form controls with them, and lets the user edit and save them or upload a new profile
 * picture. The constructor, the save handler and the image handler each pass User.Id and
 * Token.TokenResponse to the service, so both must be set before the page is created. Gender is
 * shown as a zero-based picker index but stored as a one-based id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Storage;
using GallaNix.Bll.Request;
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;

namespace GallaNix.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProfilBilgilerimView : ContentPage
{
	public ProfilBilgilerimView()
	{
        InitializeComponent();

        UserInfoRequest request = new UserInfoRequest();
        request.UserId = User.Id;

        // The call is synchronous inside the constructor, so the page is not built until the
        // service returns.
        var info = ServiceManager.GetUserInfo(request, Token.TokenResponse);
        if (info.ResultStatus)
        {
            Name.Text = info.User.Name;
            Surname.Text = info.User.Surname;
            Email.Text = info.User.Email;
            Mobile.Text = info.User.MobileNumber;
            EmergencyName.Text = info.User.EmergencyName;
            EmergencyPhone.Text = info.User.EmergencyPhone;
            // A null birth date leaves the picker at its default date, and that date is still sent
            // when saving.
            if (info.User.DateOfBirth != null)
            {
                DateOfBirth.Date = (DateTime)info.User.DateOfBirth;
            }
            // GenderId is one-based, so id 2 selects index 1; an id of 0 gives -1, meaning no
            // selection, which the save handler rejects.
            Gender.SelectedIndex = info.User.GenderId - 1;


            if (!string.IsNullOrEmpty(info.User.ImageBase64))
            {
                // The lambda decodes the base64 string again each time the image source opens its
                // stream.
                userImage.Source = ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(info.User.ImageBase64)));
            }
        }
        else
        {
            DisplayAlert("Uyarı", info.ResultMessage, "Tamam");
        }

    }

   

    private async void geri_Clicked(Object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    /// <summary>
    /// Fields are checked in order (name, surname, gender, email), showing one alert for the first
    /// failure and returning; the phone and emergency fields are not checked.
    /// </summary>
    private void Button_Clicked(object sender, EventArgs e)
    {
        if (string.IsNullOrEmpty(Name.Text))
        {
            DisplayAlert("Uyarı", "Lütfen Adınızı Giriniz.", "Tamam");
            return;
        }

        if (string.IsNullOrEmpty(Surname.Text))
        {
            DisplayAlert("Uyarı", "Lütfen Soyadınızı Giriniz.", "Tamam");
            return;
        }

        if (Gender.SelectedIndex == -1)
        {
            DisplayAlert("Uyarı", "Lütfen Cinsiyet Bölümünü Seçiniz.", "Tamam");
            return;
        }

        if (string.IsNullOrEmpty(Email.Text))
        {
            DisplayAlert("Uyarı", "Lütfen Mail Adresinizi Giriniz.", "Tamam");
            return;
        }

        Regex regex = new Regex(@"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);

        if (!regex.IsMatch(Email.Text))
        {

            DisplayAlert("Uyarı", "Lütfen Geçerli Bir Mail Adresinizi Giriniz.", "Tamam");
            return;
        }

       // Gender is turned back into a one-based id, the inverse of the mapping used when loading.
       var response= ServiceManager.UpdateUser(new UpdateUserRequest()
        {
            Id = User.Id,
            Name = Name.Text,
            Surname = Surname.Text,
            Email = Email.Text,
            MobileNumber = Mobile.Text,
            EmergencyName = EmergencyName.Text,
            EmergencyPhone = EmergencyPhone.Text,
            Gender = Gender.SelectedIndex + 1,
            DateOfBirth = DateOfBirth.Date
        }, Token.TokenResponse);

        if (response.ResultStatus)
        {
            DisplayAlert("Tebrikler", "Kaydetme işlemi başarıyla tamamlandı.", "Tamam");
        }
        else
        {
            DisplayAlert("Uyarı", response.ResultMessage, "Tamam");
        }

    }
    private async void btnSelectImage_Clicked(object sender, EventArgs e)
    {
        FileResult result = await FilePicker.PickAsync(new PickOptions
        {
            PickerTitle = "Lütfen resim seçiniz...",
            FileTypes = FilePickerFileType.Images
        });

        // PickAsync gives null when the user cancels the picker.
        if (result == null) return;

        using var stream = await result.OpenReadAsync();

        using (var ms = new MemoryStream())
        {
            // The whole file is read into memory and sent as base64, with its extension minus the
            // dot, so "photo.JPG" gives "JPG".
            stream.CopyTo(ms);
            var resim = ms.ToArray();
            ServiceManager.SaveUserImage(new SaveUserImageRequest()
            {
                Base64 = Convert.ToBase64String(resim),
                UserId = User.Id,
                Extension = Path.GetExtension(result.FullPath).Replace(".", "")
            }, Token.TokenResponse);
        }

        // The preview reopens the picked file instead of reusing the copied bytes, and it is set
        // whatever the upload returned.
        userImage.Source = ImageSource.FromStream(_ => result.OpenReadAsync());
    }
}
