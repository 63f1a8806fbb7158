using RenteVan.Mobile.Models;
using RenteVan.Mobile.Models.Metadata;
using RenteVan.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage : ContentPage
    {
        public BasicInfoPage()
        {
            // Builds the controls from the compiled XAML; named elements are null until this runs.
            InitializeComponent();
        }

    }
}
