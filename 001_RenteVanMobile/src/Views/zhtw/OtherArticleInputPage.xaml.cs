using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherArticleInputPage : ContentPage
    {
        /// <summary>
        /// Code-behind for the Traditional Chinese page; layout lives in XAML.
        /// </summary>
        public OtherArticleInputPage()
        {
            // Must run first so XAML-defined controls exist before use.
            InitializeComponent();
        }
    }
}
