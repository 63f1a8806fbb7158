using AiForms.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenteVan.Mobile.Effects;
using RenteVan.Mobile.Behaviors;

namespace RenteVan.Mobile.Views.ja;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AddressSearchPage : ContentPage
{
    /// <summary>
    /// Behavior, postal-code entry and address list are defined in the XAML file.
    /// </summary>
    public AddressSearchPage()
    {
        // Must run first; it builds the XAML tree, including the entryPostalCode reference.
        InitializeComponent();
    }
}
