#pragma warning disable XFS0002
#pragma warning disable 1591
namespace RenteVan.Mobile.Views.en {
	using System.CodeDom.Compiler;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	
	
	[Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\en\\OtherArticleInputPage.xaml")]
	[Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class OtherArticleInputPage : global::Xamarin.Forms.ContentPage {
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::RenteVan.Mobile.Controls.PickerEx HSCodes;
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private global::RenteVan.Mobile.Controls.PickerEx CounterWords;
		
		private void __InitComponentRuntime() {
			// Must run before the lookups below, because the named pickers exist only after the
			// XAML is loaded.
			global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(OtherArticleInputPage));
			// Throws InvalidCastException if the named element is not a PickerEx. A missing name
			// leaves the field null.
			HSCodes = ((global::RenteVan.Mobile.Controls.PickerEx)(this.FindByName("HSCodes")));
			CounterWords = ((global::RenteVan.Mobile.Controls.PickerEx)(this.FindByName("CounterWords")));
		}
	}
}
