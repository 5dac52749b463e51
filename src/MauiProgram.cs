/*
 * Builds the MAUI app with App as its application class, adding the Community Toolkit and barcode
 * reader.
 */
using CommunityToolkit.Maui;
using ZXing.Net.Maui.Controls;

namespace GallaNix;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>().UseMauiCommunityToolkit().UseBarcodeReader();
        return builder.Build();
    }
}
