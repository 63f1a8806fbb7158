using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage
    {
        /// <summary>
        /// Builds the page layout by parsing its markup at runtime.
        /// </summary>
        void __InitComponentRuntime()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ConfirmationPage));
        }
    }
}
