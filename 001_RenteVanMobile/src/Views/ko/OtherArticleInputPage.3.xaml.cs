using System.Reactive.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Prism.Mvvm;
using Prism.Autofac;
using Prism.Navigation;
using Prism.Common;

using Reactive.Bindings;
using Reactive.Bindings.Extensions;

using RenteVan.QRCode;

namespace RenteVan.Mobile.Views.ko
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Gendarme.Rules.Design", "TypesWithNativeFieldsShouldBeDisposableRule")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OtherArticleInputPage : ContentPage
	{
		public OtherArticleInputPage ()
		{
			// Loads the XAML compiled at build time; named elements and bindings exist only after
			// this call.
			InitializeComponent ();
		}
	}
}
