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

    /// <summary>Shows Value as a barcode of Format: Matrix is the QR code ZXing.Net encodes, recomputed when either changes.</summary>
    public class BarcodeGeneratorView : View
    {
        public static readonly BindableProperty FormatProperty = BindableProperty.Create(nameof(Format), typeof(BarcodeFormat),
            typeof(BarcodeGeneratorView), BarcodeFormat.QrCode, propertyChanged: (b, _, _) => ((BarcodeGeneratorView)b).Encode());
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(string),
            typeof(BarcodeGeneratorView), propertyChanged: (b, _, _) => ((BarcodeGeneratorView)b).Encode());

        public BarcodeFormat Format { get => (BarcodeFormat)GetValue(FormatProperty)!; set => SetValue(FormatProperty, value); }
        public string? Value { get => (string?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        /// <summary>Stand-in member: the modules of the code (true = dark), with a one-module quiet zone; null without a Value.</summary>
        public BitMatrix? Matrix { get; private set; }

        void Encode() => Matrix = string.IsNullOrEmpty(Value) ? null
            : new QRCodeWriter().encode(Value, global::ZXing.BarcodeFormat.QR_CODE, 0, 0, new Dictionary<EncodeHintType, object> { [EncodeHintType.MARGIN] = 1 });
    }
}
