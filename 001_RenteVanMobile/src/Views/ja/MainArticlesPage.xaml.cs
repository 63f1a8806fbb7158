/*
 * Code-behind for the ja view folder's MainArticlesPage. It only loads the compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainArticlesPage : ContentPage
    {
        public MainArticlesPage()
        {
            InitializeComponent();
        }
    }
}
