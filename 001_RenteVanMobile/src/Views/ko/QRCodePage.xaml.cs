/*
 * Xamarin.Forms page built from compiled XAML, with a handler that animates its scroll view back
 * to the top.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko 
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class QRCodePage : ContentPage
    {
		public QRCodePage()
		{
			// Loads the XAML and sets named elements such as Scroll, which the handler needs.
			InitializeComponent();
		}

        private void OnScrollTop(object sender, EventArgs e)
        {
			Scroll.ScrollToAsync(0, 0, true);
        }
    }
}
