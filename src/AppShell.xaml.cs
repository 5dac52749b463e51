/*
 * Code-behind of the app's shell; it only loads the XAML-declared content.
 */
namespace GallaNix;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
    }
}
