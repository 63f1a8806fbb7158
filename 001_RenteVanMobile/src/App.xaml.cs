using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Prism;
using Prism.Ioc;
using Prism.Autofac;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using Xamarin.Essentials;
using RenteVan.Mobile.ViewModels;
using RenteVan.Mobile.Views;
using RenteVan.Mobile.Services;
using RenteVan.Mobile.Resources.Languages;
using RenteVan.Mobile.Models;

namespace RenteVan.Mobile
{
    public partial class App : PrismApplication
    {
        private string languageSetiing;

        public App(IPlatformInitializer initializer = null) : base(initializer)
        {
        }

        protected override void OnInitialized()
        {
            InitializeComponent();

            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var language))
            {
                languageSetiing = (string)language;
            }
            else
            {
                InitLanguage();
            }

            Lang.Culture = new System.Globalization.CultureInfo(languageSetiing);

            // Only the key's presence is checked and its value is never read, so storing it once
            // skips the tutorial on every later launch.
            if (!Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.IsFirst, out _))
            {
                Application.Current.Properties[Constants.AppPropertiesKey.IsFirst] = false;
                Application.Current.SavePropertiesAsync();

                NavigationParameters navParams = new NavigationParameters
                {
                    { "showStartButton", true },
                    { "nextPage", $"/NavigationPageEx/{languageSetiing}.AgreementPage" }
                };
                // The language code prefixes the page name, so "en" opens
                // /NavigationPageEx/en.TutorialPage; nextPage tells the tutorial where to go
                // afterwards.
                NavigationService.NavigateAsync($"/NavigationPageEx/{languageSetiing}.TutorialPage", navParams);
            }
            else
            {
                NavigationService.NavigateAsync($"/NavigationPageEx/{languageSetiing}.AgreementPage");
            }
        }

        private void InitLanguage()
        {
            var culture = System.Globalization.CultureInfo.CurrentUICulture;
            var dictionarys = (new MasterService()).GetCultureMap();

            // Culture names must match exactly: an entry coded only "fr" would not match "fr-CA",
            // which then falls back to English.
            var info = dictionarys.FirstOrDefault(c => c.Code == culture.Name);

            if (info != null)
            {
                languageSetiing = info.Language;
            }
            else
            {
                languageSetiing = "en";
            }

            // Later launches reuse this stored choice and no longer follow the device culture.
            Application.Current.Properties[Constants.AppPropertiesKey.Language] = languageSetiing;
            Application.Current.SavePropertiesAsync();
        }
    }
}
