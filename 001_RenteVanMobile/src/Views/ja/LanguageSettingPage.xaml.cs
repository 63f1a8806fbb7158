/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageSettingPage : ContentPage
    {
        public LanguageSettingPage()
        {
            // Builds the controls declared in the page's XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
