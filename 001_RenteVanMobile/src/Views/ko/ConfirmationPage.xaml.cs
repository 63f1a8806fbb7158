using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        /// <summary>
        /// Code-behind only; the page layout is defined in XAML.
        /// </summary>
        public ConfirmationPage()
        {
            // Builds the XAML layout; named elements are unset until it runs.
            InitializeComponent();
        }
    }
}
