/*
 * Code-behind for a Xamarin.Forms page that loads its XAML layout and scrolls the named Scroll
 * view back to the top when an event fires.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QRCodePage: ContentPage {
        
        public QRCodePage() {
            this.InitializeComponent();
        }
        
        private void OnScrollTop(object sender, EventArgs e) {
            // The scroll animates to the top-left corner; its task is not awaited, so the handler
            // returns before scrolling ends.
            this.Scroll.ScrollToAsync(0, 0, true);
        }
    }
}
