/*
 * Defines a Xamarin.Forms page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilerPage : ContentPage {
        /// <summary>
        /// Constructor
        /// </summary>
        public FilerPage() {
            // Builds the XAML-declared controls, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
