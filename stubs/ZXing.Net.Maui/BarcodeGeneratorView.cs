// Stand-in for ZXing.Net.Maui: BarcodeGeneratorView, whose QR matrix ZXing.Net computes, BarcodeFormat and UseBarcodeReader.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using ZXing.Common;
using ZXing.QrCode;

namespace ZXing.Net.Maui
{
    public enum BarcodeFormat { QrCode = 2048 }
}

namespace ZXing.Net.Maui.Controls
{
    public static class AppHostBuilderExtensions
    {
        /// <summary>Registers the barcode views; nothing more is needed on this device.</summary>
        public static MauiAppBuilder UseBarcodeReader(this MauiAppBuilder builder) => builder;
    }

    /// <summary>Shows Value as a barcode of Format (QR, the only one): Matrix is the code ZXing.Net encodes, recomputed when Value changes.</summary>
    public class BarcodeGeneratorView : View
    {
        public BarcodeFormat Format { get; set; } = BarcodeFormat.QrCode;

        public string? Value
        {
            get;
            set
            {
                field = value;
                Matrix = string.IsNullOrEmpty(value) ? null : new QRCodeWriter().encode(value, global::ZXing.BarcodeFormat.QR_CODE, 0, 0,
                    new Dictionary<EncodeHintType, object> { [EncodeHintType.MARGIN] = 1 });
            }
        }

        /// <summary>Stand-in member: the modules of the code (true = dark), with a one-module quiet zone; null without a Value.</summary>
        public BitMatrix? Matrix { get; private set; }
    }
}
