/*
 * Code-behind for a Xamarin.Forms page whose layout comes from XAML.
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Views.zhtw
{
    public partial class TutorialPage : ContentPage
    {
        public TutorialPage()
        {
            // Builds the XAML-declared controls before the page is used.
            InitializeComponent();
        }
    }
}
