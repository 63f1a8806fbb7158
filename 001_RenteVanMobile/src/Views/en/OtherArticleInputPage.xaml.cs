using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OtherArticleInputPage : ContentPage
	{
		/// <summary>
		/// Page markup is compiled at build time because of the XamlCompilation attribute.
		/// </summary>
		public OtherArticleInputPage()
		{
			// Must run first so the named XAML elements exist before use.
			InitializeComponent();
		}
	}
}
