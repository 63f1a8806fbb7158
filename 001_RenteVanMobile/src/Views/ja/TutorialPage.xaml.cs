/*
 * Page whose XAML layout is compiled at build time and loaded on construction.
 */
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialPage
    {
        /// <summary>
        /// Controls declared in XAML stay unset until InitializeComponent runs.
        /// </summary>
        public TutorialPage() => InitializeComponent();
    }
}
