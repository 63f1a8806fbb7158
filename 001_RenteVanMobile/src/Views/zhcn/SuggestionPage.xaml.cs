/*
 * Code-behind for a content page whose interface is declared and compiled from XAML.
 */
using RenteVan.Mobile.Effects;
using RenteVan.Mobile.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuggestionPage : ContentPage
    {
        public SuggestionPage()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
