namespace RenteVan.Mobile.Views.ko
{
using System.Resources;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MenuPage : global::Xamarin.Forms.ContentPage {
        
        public MenuPage() {
            // Loads the XAML list; MenuItems and both selection commands bind only once a
            // BindingContext is set.
            this.InitializeComponent();
        }
    }
}
