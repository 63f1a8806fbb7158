/*
 * A Xamarin.Forms page whose layout is defined in compiled XAML.
 */
namespace RenteVan.Mobile.Views.en {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class QandAPage : ContentPage {
		
		public QandAPage() {
			// Builds the XAML-defined controls; without this call the page stays empty.
			this.InitializeComponent();
		}
	}
}
