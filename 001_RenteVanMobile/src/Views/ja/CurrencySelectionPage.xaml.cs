/*
 * A Xamarin.Forms page whose whole layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CurrencySelectionPage : ContentPage
	{
		public CurrencySelectionPage ()
		{
			// Builds the XAML-declared controls, so this call must precede any use of them.
			InitializeComponent ();
		}
	}
}
