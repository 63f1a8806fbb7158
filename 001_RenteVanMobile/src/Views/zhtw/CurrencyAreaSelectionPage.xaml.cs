/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencyAreaSelectionPage : ContentPage
    {
        public CurrencyAreaSelectionPage()
        {
            // Builds the XAML-declared elements; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
