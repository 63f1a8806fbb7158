/*
 * A Xamarin.Forms content page whose XAML is compiled at build time and loaded in its constructor.
 */
using Prism.Ioc;
using Prism.Navigation;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilerPage : ContentPage
    {
        public FilerPage()
        {
            // Builds the controls from the compiled XAML; named elements stay null until this
            // call.
            InitializeComponent();
        }
    }
}
