using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage : ContentPage
    {
        /// <summary>
        /// Code-behind only loads the XAML; behaviour lives in the bound view model.
        /// </summary>
        public BasicInfoPage()
        {
            // Must run first so named XAML elements exist before use.
            InitializeComponent();
        }
    }
}
