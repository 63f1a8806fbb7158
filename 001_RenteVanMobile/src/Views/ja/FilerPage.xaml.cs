/*
 * Code-behind for a Xamarin.Forms page; its constructor only builds the layout from its XAML,
 * compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilerPage : ContentPage
    {
        public FilerPage()
        {
            InitializeComponent();
        }
    }
}
