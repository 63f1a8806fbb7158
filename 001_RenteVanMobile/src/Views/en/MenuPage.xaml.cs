/*
 * Code-behind for a Xamarin.Forms page defined entirely by its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        public MenuPage()
        {
            // Creates the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
