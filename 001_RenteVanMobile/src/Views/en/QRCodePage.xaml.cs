/*
 * Code-behind for a XAML page that animates its Scroll view back to the top-left corner on demand.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QRCodePage : ContentPage
    {
		public QRCodePage ()
		{
			// Builds the compiled XAML and assigns named elements such as Scroll, which the scroll
			// handler relies on.
			InitializeComponent ();
		}

        private void OnScrollTop(object sender, EventArgs e)
        {
            Scroll.ScrollToAsync(0, 0, true);
        }
    }
}
