using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RenteVan.Mobile.Views.Base;

namespace RenteVan.Mobile.Views.zhcn {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage
        : ContentPage {

        /// <summary>
        /// Code-behind only; pick lists and input live in XAML and bindings.
        /// </summary>
        public BasicInfoPage() {
            // Must run first; it builds the controls declared in the compiled XAML.
            this.InitializeComponent();
        }
    }
}
