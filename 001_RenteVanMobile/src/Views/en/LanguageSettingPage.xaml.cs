/*
 * Page with no logic of its own; its constructor only builds the controls declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageSettingPage : ContentPage {
        public LanguageSettingPage() {
            InitializeComponent();
        }
    }
}
