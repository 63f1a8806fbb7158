/*
 * Code-behind for a compiled XAML page; its constructor only loads the page's markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgreementPage : ContentPage
    {
        public AgreementPage()
        {
            // Named XAML elements stay null until this builds them.
            InitializeComponent();
        }
    }
}
