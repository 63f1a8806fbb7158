/*
 * Page code-behind that only loads its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuggestionPage : ContentPage
    {
        public SuggestionPage()
        {
            // Builds the XAML content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
