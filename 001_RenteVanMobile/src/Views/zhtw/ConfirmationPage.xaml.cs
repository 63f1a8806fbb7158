namespace RenteVan.Mobile.Views.zhtw
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationPage : ContentPage
    {
        /// <summary>
        /// Layout comes from the XAML markup, compiled at build time by the XamlCompilation
        /// attribute.
        /// </summary>
        public ConfirmationPage()
        {
            // Must run first; named elements from the markup are null until it returns.
            InitializeComponent();
        }
    }
}
