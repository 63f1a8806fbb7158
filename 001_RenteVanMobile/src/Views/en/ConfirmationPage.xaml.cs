using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        /// <summary>
        /// Layout comes from the compiled XAML markup, not built in code.
        /// </summary>
        public ConfirmationPage()
        {
            // Must run before any named control is used.
            InitializeComponent();
        }
    }
}
