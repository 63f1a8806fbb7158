/*
 * Code-behind for a XAML-compiled content page whose constructor only loads the page's markup.
 */
using System.Reactive.Linq;

using Prism.Navigation;
using Prism.Services;
using Prism.Mvvm;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QandAPage : ContentPage
    {
        public QandAPage()
        {
            // Builds the controls declared in the paired XAML; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
