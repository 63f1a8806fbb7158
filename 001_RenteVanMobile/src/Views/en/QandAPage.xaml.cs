#pragma warning disable XFS0002
#pragma warning disable 1591
namespace RenteVan.Mobile.Views.en {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	[Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class QandAPage : global::Xamarin.Forms.ContentPage {
		
		public QandAPage() {
			// The WebView stays blank until the BindingContext provides WebSource.Value.
			this.InitializeComponent();
		}
	}
}
