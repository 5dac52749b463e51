/*
 * Shows a named PDF from the app's Android assets in a WebView through the bundled pdf.js viewer
 * page.
 */
namespace GallaNix.Views;

public partial class HizmetlerView : ContentPage
{
	
	public HizmetlerView(string path)
	{
	
		InitializeComponent();
		// The mapping is added to the shared WebView mapper, so it reaches every WebView, and it
		// is appended again on each construction.
		Microsoft.Maui.Handlers.WebViewHandler.Mapper.AppendToMapping("pdfviewer", (handler, View) =>
		{
			var androidWebView = handler.PlatformView;

			// These file-URL permissions let viewer.html read the PDF from the assets.
			androidWebView.Settings.AllowFileAccess = true;
			androidWebView.Settings.AllowFileAccessFromFileURLs = true;
			androidWebView.Settings.AllowUniversalAccessFromFileURLs = true;
        });

		// ".pdf" is added before encoding, so "a b" is passed to the viewer as "a+b.pdf".
		pdfview.Source = "file:///android_asset/pdfjs/web/viewer.html?file=file:///android_asset/" + System.Net.WebUtility.UrlEncode(path + ".pdf");


    }
}
