/*
 * Code-behind for a page whose content comes entirely from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    public partial class TutorialPage : ContentPage
    {
        public TutorialPage()
        {
            // Builds the XAML layout; named elements are null before this call.
            InitializeComponent();
        }
    }
}
