/*
 * Code-behind for a Xamarin.Forms page whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImmigrationInfoPage : ContentPage
    {
        public ImmigrationInfoPage()
        {
            // Builds the controls declared in XAML; the page is empty without it.
            InitializeComponent();
        }
    }
}
