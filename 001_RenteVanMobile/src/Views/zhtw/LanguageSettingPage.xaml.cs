/*
 * Code-behind for a compiled XAML content page that only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenteVan.Mobile.Models;

namespace RenteVan.Mobile.Views.zhtw
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LanguageSettingPage : ContentPage
	{
		public LanguageSettingPage ()
		{
			// Builds the XAML-declared controls, so call it before using any of them.
			InitializeComponent ();
		}


	}
}
