/*
 * Xamarin.Forms page code-behind whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencyAreaSelectionPage : ContentPage
    {
        public CurrencyAreaSelectionPage()
        {
            // Builds the XAML-declared controls; they cannot be accessed before this runs.
            InitializeComponent();
        }
    }
}
