/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencyAreaSelectionPage : Xamarin.Forms.ContentPage
    {
        public CurrencyAreaSelectionPage()
        {
            // Builds the XAML-defined controls; named elements are unavailable until this runs.
            InitializeComponent();
        }
    }
}
