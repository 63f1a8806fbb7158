using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BasicInfoPage : ContentPage
	{
		/// <summary>
		/// Markup is compiled at build time, so XAML errors surface during compilation.
		/// </summary>
		public BasicInfoPage ()
		{
			// Must run first; named XAML elements are null until it does.
			InitializeComponent ();
		}
	}
}
