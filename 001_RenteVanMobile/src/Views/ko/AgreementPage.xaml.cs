/*
 * A Xamarin.Forms content page whose layout comes from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementPage : ContentPage
    {
        public AgreementPage()
        {
            // Builds the XAML-declared controls; named elements are unset before this call.
            InitializeComponent();
        }
    }
}
