/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainCurrencySelectionPage : Xamarin.Forms.ContentPage
    {
        public MainCurrencySelectionPage()
        {
            // Loads the controls declared in XAML; it must run before any named element is used.
            InitializeComponent();
        }
    }
}
