/*
 * Code-behind for a XAML control that loads its markup when constructed and exposes an
 * InstallationHostViewModel through a dependency property that markup can bind or set.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using AppSetup.Sdk.ViewModels;
using Microsoft.UI.Composition;
using Windows.UI.Text;
using Windows.UI.WindowManagement;
using CommunityToolkit.Mvvm.Messaging;

namespace AppSetup.UserControls;
public sealed partial class InstallationHostControl
{
    public InstallationHostControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Registered under the name ViewModel with a null default, so the getter returns null until a
    /// value is set or bound.
    /// </summary>
    public static readonly DependencyProperty ViewModelProperty
            = DependencyProperty.Register("ViewModel", typeof(InstallationHostViewModel), typeof(InstallationHostControl), new PropertyMetadata(null));
    public InstallationHostViewModel ViewModel
    {
        get => (InstallationHostViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }
}
