using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OtherArticleInputPage : ContentPage
	{
		/// <summary>
		/// Constructs the view from the compiled XAML, with no logic here.
		/// </summary>
		public OtherArticleInputPage()
		{
			// Must run first so XAML-declared controls exist before use.
			InitializeComponent();
		}
	}
}
