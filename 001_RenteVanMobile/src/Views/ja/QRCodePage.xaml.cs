/*
 * Page built from compiled XAML whose handler animates its Scroll view back to the top.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QRCodePage : ContentPage
    {
        public QRCodePage()
        {
            InitializeComponent();
        }

        private void OnScrollTop(object sender, System.EventArgs e)
        {
            // Not awaited, so the handler returns before the animation ends.
            Scroll.ScrollToAsync(0, 0, true);
        }
    }
}
