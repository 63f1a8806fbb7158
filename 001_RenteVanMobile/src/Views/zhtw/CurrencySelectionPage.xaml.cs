/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencySelectionPage : ContentPage
    {
        public CurrencySelectionPage()
        {
            // Builds the controls declared in XAML; they are unavailable until this runs.
            InitializeComponent();
        }
    }
}
