/*
 * A XAML-compiled page whose constructor only loads its markup layout, holding no state or logic.
 */
using System.Runtime.CompilerServices;


using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FilerPage : ContentPage
	{
        public FilerPage()
        {
            // Builds the XAML-declared controls; any code touching them must run after this call.
            InitializeComponent();
        }
    }
}
