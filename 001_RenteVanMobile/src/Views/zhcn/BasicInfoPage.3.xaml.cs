using RenteVan.Mobile.Controls;
using RenteVan.Mobile.ViewModels;
using Prism.Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoPage : ContentPage
    {
        /// <summary>
        /// Page for entering basic personal details; its layout comes from the paired XAML file.
        /// </summary>
        public BasicInfoPage()
        {
            // Builds the controls from XAML; must run before any named element is used.
            InitializeComponent();
        }
    }
}
