/*
 * Code-behind for a XAML page whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainCurrencySelectionPage
    {
        public MainCurrencySelectionPage()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
