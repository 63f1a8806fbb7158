/*
 * Code-behind for a XAML page whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuggestionPage : Xamarin.Forms.ContentPage {
        public SuggestionPage () {
            // Builds the controls declared in the page's XAML markup.
            this.InitializeComponent ();
        }
    }
}
