using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        /// <summary>
        /// Builds the page from its markup layout, compiled ahead of time.
        /// </summary>
        public ConfirmationPage()
        {
            // Must run first; named elements from the markup are null until it returns.
            InitializeComponent();
        }
    }
}
