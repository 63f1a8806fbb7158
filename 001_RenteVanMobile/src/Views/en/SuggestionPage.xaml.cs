/*
 * Xamarin.Forms page with its XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SuggestionPage : ContentPage {
		/// <summary>
		/// Builds the controls declared in the page's XAML.
		/// </summary>
		public SuggestionPage () => InitializeComponent ();
	}
}
