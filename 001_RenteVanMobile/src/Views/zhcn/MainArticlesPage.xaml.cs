/*
 * Code-behind for the zhcn view folder's MainArticlesPage. Its constructor only loads the compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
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
