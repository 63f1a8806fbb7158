/*
 * Code-behind for a Xamarin.Forms page whose content is declared in XAML compiled at build time.
 */
using System.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RenteVan.Mobile.Views.ja{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class OSSLicensePage : ContentPage {
        public OSSLicensePage () {
            // Builds the controls declared in the paired XAML.
            this.InitializeComponent ();
        }
    }
}
