/*
 * Builds a XAML-compiled content page whose constructor does nothing except load its
 * markup-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        public MenuPage()
        {
            InitializeComponent();
        }
    }
}
