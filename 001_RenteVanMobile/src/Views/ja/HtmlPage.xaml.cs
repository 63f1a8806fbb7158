/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HtmlPage : ContentPage
    {
        public HtmlPage()
        {
            // Builds the controls from XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
