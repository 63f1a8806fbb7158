using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImmigrationInfoPage : ContentPage
    {
        public ImmigrationInfoPage()
        {
            // Builds the controls from the matching XAML, which is compiled at build time.
            InitializeComponent();
        }
    }
}
