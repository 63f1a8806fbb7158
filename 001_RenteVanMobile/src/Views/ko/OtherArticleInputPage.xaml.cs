using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherArticleInputPage : ContentPage
    {
        public OtherArticleInputPage()
        {
            // Builds the controls declared in the page markup; named elements are null before
            // this.
            InitializeComponent();
        }
    }
}
