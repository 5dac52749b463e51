/*
 * Backs a compiled XAML resource dictionary; the constructor fills it from the markup file named
 * in the attribute.
 */
using System.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace __XamlGeneratedCode__;

[XamlFilePath("Resources\\Styles\\Styles.xaml")]
[XamlCompilation(XamlCompilationOptions.Compile)]
[EditorBrowsable(EditorBrowsableState.Never)]
public partial class Styles : ResourceDictionary
{
    /// <summary>
    /// InitializeComponent, generated from the XAML, adds the markup's resources to this
    /// dictionary.
    /// </summary>
    public Styles() => InitializeComponent();
}
