namespace RenteVan.Mobile.Views.ko
{
using System.Resources;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class OSSLicensePage : global::Xamarin.Forms.ContentPage {
        
        public OSSLicensePage() {
            // Loads the XAML web view, whose Source follows WebSource.Value from the binding
            // context.
            this.InitializeComponent();
        }
    }
}
