/*
 * A second XAML-compiled content page, in the zhtw namespace, with its own markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HtmlPage : ContentPage
    {
        public HtmlPage()
        {
            // Loads this class's own XAML, not the other page's.
            InitializeComponent();
        }
    }
}
