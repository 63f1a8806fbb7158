/*
 * Code-behind constructing a XAML page whose markup is compiled ahead.
 */
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HtmlPage
    {
        public HtmlPage()
        {
            // Builds the page's XAML-defined elements.
            InitializeComponent();
        }
    }
}
