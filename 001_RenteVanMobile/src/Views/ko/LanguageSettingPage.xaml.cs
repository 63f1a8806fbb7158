/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageSettingPage : ContentPage
    {
        public LanguageSettingPage()
        {
            // Builds the XAML-declared controls; they exist only after this call.
            InitializeComponent();
        }
    }
}
