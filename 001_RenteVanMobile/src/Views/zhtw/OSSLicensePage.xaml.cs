/*
 * Another XAML-only page: its constructor just loads the markup compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OSSLicensePage : ContentPage
    {
        public OSSLicensePage()
        {
            InitializeComponent();
        }
    }
}
