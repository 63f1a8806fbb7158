/*
 * Code-behind for a Xamarin.Forms page whose layout and text live wholly in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OSSLicensePage : ContentPage
    {
        public OSSLicensePage()
        {
            // Loads the page's XAML, which XamlCompilation compiles at build time.
            InitializeComponent();
        }
    }
}
