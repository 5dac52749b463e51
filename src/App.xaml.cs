/*
 * Passes RaldaLixEnum.MemberId to MobileSetting.Set before loading the XAML, and gives each new
 * window a fresh AppShell.
 */
using GallaNix.BLL.Entity;

namespace GallaNix;

public partial class App : Application
{
    public App()
    {
        MobileSetting.Set(RaldaLixEnum.MemberId);
        InitializeComponent();
    }

    protected override Window CreateWindow(IActivationState? activationState) => new Window(new AppShell());
}
