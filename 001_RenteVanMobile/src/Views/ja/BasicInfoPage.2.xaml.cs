using RenteVan.Mobile.Models;
using RenteVan.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage : ContentPage
    {
        /// <summary>
        /// Page shell only; its controls and pickers come from the compiled XAML.
        /// </summary>
        public BasicInfoPage()
        {
            // Must run first, so XAML-named controls exist before any later use.
            InitializeComponent();
        }
    }
}
