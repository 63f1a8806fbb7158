/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML and compiled at build time.
 */
namespace RenteVan.Mobile.Views.ko
{
using System.Resources;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage {
        
        public MenuPage() {
            // Builds the controls declared in the page's XAML.
            this.InitializeComponent();
        }
    }
}
