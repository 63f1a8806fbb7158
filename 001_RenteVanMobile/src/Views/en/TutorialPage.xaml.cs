/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialPage
    {
        public TutorialPage()
        {
            // Builds the controls declared in the page's XAML before the page is shown.
            InitializeComponent();
        }
    }
}
