/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilerPage : ContentPage
    {
        public FilerPage()
        {
            // Builds the XAML-declared controls, so it must run first.
            InitializeComponent();
        }
    }
}
