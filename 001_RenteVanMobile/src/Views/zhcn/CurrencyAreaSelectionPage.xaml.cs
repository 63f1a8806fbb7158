/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencyAreaSelectionPage : ContentPage
    {
        public CurrencyAreaSelectionPage()
        {
            // Builds the XAML-declared controls, which must exist before they are used.
            InitializeComponent();
        }
    }
}
