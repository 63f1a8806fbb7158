/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainCurrencySelectionPage : ContentPage
    {
        public MainCurrencySelectionPage()
        {
            // Builds the XAML-defined controls; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
