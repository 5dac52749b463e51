// Stand-in for CommunityToolkit.Maui: UseMauiCommunityToolkit, StatusBarBehavior and the toolkit's XAML namespace.
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        /// <summary>Registers the toolkit; its behaviors need nothing more on this device.</summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Core
{
    public enum StatusBarStyle { Default }
}

namespace CommunityToolkit.Maui.Behaviors
{
    /// <summary>The colour and style of the Android status bar while its page is shown (a screenless device keeps them only).</summary>
    public class StatusBarBehavior : Behavior
    {
        public Color? StatusBarColor { get; set; }
        public StatusBarStyle StatusBarStyle { get; set; }
    }
}

// A namespace the app imports; nothing in it is called.
namespace CommunityToolkit.Maui.Alerts { sealed class ImportedNamespace { } }
