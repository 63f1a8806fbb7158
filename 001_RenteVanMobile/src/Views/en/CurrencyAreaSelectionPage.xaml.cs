/*
 * A Xamarin.Forms page with no logic of its own; its content comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en 
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CurrencyAreaSelectionPage : ContentPage
	{
		public CurrencyAreaSelectionPage ()
		{
			// Builds the controls declared in the XAML; without this call the page shows nothing.
			InitializeComponent ();
		}
	}
}
