using RenteVan.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        /// <summary>
        /// Code-behind for the Japanese confirmation page; XAML is compiled at build time.
        /// </summary>
        public ConfirmationPage()
        {
            // Builds the XAML-declared layout; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
