/*
 * Creates another XAML-compiled content page; its constructor only runs InitializeComponent to
 * build the markup layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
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
