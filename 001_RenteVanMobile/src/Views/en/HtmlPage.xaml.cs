/*
 * Code-behind for a Xamarin.Forms page; its constructor loads the compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HtmlPage : ContentPage
	{
		public HtmlPage()
		{
			InitializeComponent();
		}
	}
}
