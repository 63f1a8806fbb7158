/*
 * Code-behind for the ja QandAPage. Its constructor only builds the compiled XAML layout.
 */
using RenteVan.Mobile.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class QandAPage : ContentPage
	{
		public QandAPage ()
		{
			InitializeComponent ();
		}
	}
}
