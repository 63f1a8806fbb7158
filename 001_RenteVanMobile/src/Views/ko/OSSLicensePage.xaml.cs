/*
 * Code-behind for a Xamarin.Forms page whose content is declared entirely in compiled XAML.
 */
namespace RenteVan.Mobile.Views.ko
{
using System.Resources;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OSSLicensePage : ContentPage {
        
        public OSSLicensePage() {
            // Creates the page's XAML-declared content.
            this.InitializeComponent();
        }
    }
}
