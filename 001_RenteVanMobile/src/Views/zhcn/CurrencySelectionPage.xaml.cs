/*
 * Code-behind for a compiled-XAML Xamarin.Forms page; its constructor only loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencySelectionPage : ContentPage
    {
        public CurrencySelectionPage()
        {
            // Named XAML elements are available only after this call.
            InitializeComponent();
        }
    }
}
