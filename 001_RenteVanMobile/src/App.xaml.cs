/*
 * Sets up the Prism application: it registers navigation pages and services in the container, then
 * at start-up picks a UI language and opens the first screen. RegisterTypes uses reflection to
 * find each language's views and registers each one under "{lang}.{Page}" with its view model.
 * OnInitialized takes the saved language, or gets one from the device culture through
 * InitLanguage. It then sets Lang.Culture and navigates using languageSetiing as the page-name
 * prefix. A first launch shows the tutorial before AgreementPage, and later launches go straight
 * to AgreementPage.
 */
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
        /// <summary>
        /// Language code used for Lang.Culture and as the page prefix, e.g. "ja" gives
        /// "/NavigationPageEx/ja.AgreementPage".
        /// </summary>
        private string languageSetiing;

        public App(IPlatformInitializer initializer = null) : base(initializer)
        {
        }

        /// <summary>
        /// 画面・ViewModel・サービスをコンテナに登録する
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPageEx>("NavigationPageEx");

            // Page names are "{lang}.{Page}". Each language has its own view folder (zh-cn in zhcn) and
            // all share one view model per page, so every view is registered with its view model.
            var languages = new[] { ("ja", "ja"), ("en", "en"), ("zh-cn", "zhcn"), ("zh-tw", "zhtw"), ("ko", "ko") };
            var pages = new[]
            {
                "AgreementPage", "TutorialPage", "FilerPage", "MenuPage", "LanguageSettingPage", "QandAPage",
                "OSSLicensePage", "HtmlPage", "BasicInfoPage", "AddressSearchPage", "ImmigrationInfoPage",
                "SuggestionPage", "QuestionPage", "UnaccompaniedBaggagePage", "MainArticlesPage",
                "OtherArticleInputPage", "MainCurrencySelectionPage", "CurrencyAreaSelectionPage",
                "CurrencySelectionPage", "ConfirmationPage", "QRCodePage"
            };
            // Picks the RegisterForNavigation overload with two type parameters (view, view model)
            // so it can be closed over types found at run time; Single throws unless exactly one
            // overload matches.
            var register = typeof(IContainerRegistry).GetMethods()
                .Single(m => m.Name == nameof(IContainerRegistry.RegisterForNavigation) && m.GetGenericArguments().Length == 2);
            foreach (var (code, folder) in languages)
            {
                foreach (var page in pages)
                {
                    // e.g. ("zh-cn", "zhcn") with "MenuPage" looks up
                    // RenteVan.Mobile.Views.zhcn.MenuPage and registers it as "zh-cn.MenuPage".
                    var view = typeof(App).Assembly.GetType($"RenteVan.Mobile.Views.{folder}.{page}");
                    if (view == null)
                    {
                        // AddressSearchPage exists only in ja
                        continue;
                    }
                    // The view model name has no language segment, so every language gets the same
                    // MenuPageViewModel.
                    var viewModel = typeof(App).Assembly.GetType($"RenteVan.Mobile.ViewModels.{page}ViewModel");
                    register.MakeGenericMethod(view, viewModel).Invoke(containerRegistry, new object[] { $"{code}.{page}" });
                }
            }

            // Registered without Singleton, so each resolve gives a new instance.
            containerRegistry.Register<IDeclarationService, DeclarationService>();
            // These load their master data and tables once and keep them.
            containerRegistry.RegisterSingleton<IMasterService, MasterService>();
            containerRegistry.RegisterSingleton<IDecisionTableService, DecisionTableService>();
            containerRegistry.RegisterSingleton<IStringResourceService, StringResourceService>();
            containerRegistry.Register<IRSACryptService, RSACryptService>();
            containerRegistry.Register<IValidationService, ValidationService>();
        }

        protected override void OnInitialized()
        {
            InitializeComponent();

            // A stored value takes priority over the device culture, so a language chosen earlier
            // persists across launches.
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var language))
            {
                languageSetiing = (string)language;
            }
            else
            {
                InitLanguage();
            }

            // Set before navigating so the first page already gets strings in the chosen language.
            Lang.Culture = new System.Globalization.CultureInfo(languageSetiing);

            // Only the key's presence marks a later launch; the stored false is not read here.
            if (!Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.IsFirst, out _))
            {
                Application.Current.Properties[Constants.AppPropertiesKey.IsFirst] = false;
                // The save is not awaited, so navigation starts at once.
                Application.Current.SavePropertiesAsync();

                // TutorialPage receives these; nextPage is an absolute path under the same
                // NavigationPageEx root.
                NavigationParameters navParams = new NavigationParameters
                {
                    { "showStartButton", true },
                    { "nextPage", $"/NavigationPageEx/{languageSetiing}.AgreementPage" }
                };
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
            // This MasterService is created directly rather than resolved from the container.
            var dictionarys = (new MasterService()).GetCultureMap();

            // Matches on the full culture name, e.g. "ja-JP"; a culture missing from the map falls
            // back to "en".
            var info = dictionarys.FirstOrDefault(c => c.Code == culture.Name);

            if (info != null)
            {
                languageSetiing = info.Language;
            }
            else
            {
                languageSetiing = "en";
            }

            // Once stored, the next launch takes the TryGetValue branch in OnInitialized and skips
            // this lookup.
            Application.Current.Properties[Constants.AppPropertiesKey.Language] = languageSetiing;
            Application.Current.SavePropertiesAsync();
        }
    }
}
