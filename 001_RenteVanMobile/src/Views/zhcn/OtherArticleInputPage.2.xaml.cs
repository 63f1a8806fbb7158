using RenteVan.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherArticleInputPage : ContentPage
    {
        public OtherArticleInputPage()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent creates CounterWords; preselects the fifth unit
            // entry.
            this.CounterWords.SelectedIndex = 4;
        }
    }
}
