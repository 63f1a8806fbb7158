/*
 * Page code-behind whose whole layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementPage : ContentPage
    {
        public AgreementPage()
        {
            // Loads the XAML-declared content into this page.
            InitializeComponent();
        }
    }
}
