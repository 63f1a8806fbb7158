/*
 * Code-behind for a XAML page whose handler animates its named scroll view back to the top.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QRCodePage : ContentPage
    {
        public QRCodePage()
        {
            InitializeComponent();
        }

        private void OnScrollTop(Object sender , EventArgs e)
        {
            // The task is not awaited, so the handler returns before scrolling finishes.
            Scroll.ScrollToAsync(0,0,true);
        }
    }
}
