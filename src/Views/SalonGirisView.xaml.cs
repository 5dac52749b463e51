/*
 * Shows a QR code made from the user's id and the time value ServiceManager.GetTime gives for the
 * token response, with a ten-second countdown; when it ends the code hides and a regenerate button
 * appears. The constructor and that button both call GenerateBarcode, which sets the code and
 * starts a one-second dispatcher timer whose ticks update the countdown.
 */
using GallaNix.BLL.Entity;
using GallaNix.BLL.Service;
using ZXing.Net.Maui;

namespace GallaNix.Views;

public partial class SalonGirisView : ContentPage
{
    private IDispatcherTimer timer;
    private DateTime _startTime;
    /// <summary>
    /// Seconds the barcode stays visible; each tick measures remaining time against this.
    /// </summary>
    private double _shotClock = 10;
    public SalonGirisView()
    {
        InitializeComponent();
        GenerateBarcode();
    }

    private void GenerateBarcode()
    {
        this.btnGererateBarkod.IsVisible = false;
        this.slBarcode.IsVisible = true;
        this.barcode.Format = BarcodeFormat.QrCode;
        this.barcode.Value = GallaNix.BLL.Entity.User.Id + ";" + ServiceManager.GetTime(GallaNix.BLL.Entity.Token.TokenResponse);

        timer = Dispatcher.CreateTimer();

        timer.Interval = TimeSpan.FromSeconds(1);
        _startTime = DateTime.Now;

        timer.Start();
        timer.Tick += (s, e) =>
        {

            // Elapsed time comes from the clock rather than a tick count, so a late tick does not
            // stretch the countdown.
            double realElapsedTimeInSeconds = (DateTime.Now - _startTime).TotalSeconds;
            double remainingTimeInSeconds = _shotClock - realElapsedTimeInSeconds;
            // Example: 8.6 seconds left shows "8"; at 1 second or less the label shows 0 and the
            // barcode is swapped for the button.
            if (remainingTimeInSeconds > 1)
            {
                this.lblTimer.Text = Math.Floor(remainingTimeInSeconds).ToString();
            }
            else
            {
                this.lblTimer.Text = "0";
                timer.Stop();
                this.btnGererateBarkod.IsVisible = true;
                this.slBarcode.IsVisible = false;
            }
        };
    }

    private async void geri_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private void btnGererateBarkod_Clicked(object sender, EventArgs e)
    {
        GenerateBarcode();
    }
}
