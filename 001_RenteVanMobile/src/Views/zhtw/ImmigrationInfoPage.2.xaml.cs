using Xamarin.Forms;
using RenteVan.Mobile.Models.Functions;
using RenteVan.Mobile.Views.zhtw;
using Xamarin.Forms.Xaml;


namespace RenteVan.Mobile.Views.zhtw
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ImmigrationInfoPage : ContentPage
	{
	}
}
