/*
 * Code-behind for a XAML-compiled content page that adds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HtmlPage : ContentPage
    {
        public HtmlPage()
        {
            // Builds the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
