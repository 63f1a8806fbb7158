/*
 * Code-behind for a XAML page compiled at build time; its constructor only builds the UI defined
 * in markup.
 */
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CurrencySelectionPage
	{
		/// <summary>
		/// InitializeComponent must run before any element named in the XAML is accessed.
		/// </summary>
		public CurrencySelectionPage() => InitializeComponent();
	}
}
