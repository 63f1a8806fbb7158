using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage : ContentPage
    {
        public BasicInfoPage()
        {
            
            // Builds the XAML-defined layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
