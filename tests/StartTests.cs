/*
 * Drives the app through AppHarness across three cases: the first start and a restart, the start
 * language chosen from the culture, and opening every page class through Prism navigation. Restart
 * starts the app again on the stored properties, optionally under a new culture. This is how the
 * tests see that the stored language wins over the culture.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Prism.Navigation;
using RenteVan.Mobile;
using RenteVan.Mobile.Services;
using RenteVan.Mobile.Views;
using Xamarin.Forms;
using Xunit;

namespace RenteVan.Tests
{
    public class StartTests
    {
        // Job 1: the first start picks the language from the culture and shows the tutorial with Start,
        // Start opens the terms, and a later start opens the terms at once.
        [Fact]
        public void FirstStartShowsTutorialStartOpensTermsLaterStartOpensTerms()
        {
            using var app = AppHarness.Start("en-US");
            Assert.IsType<NavigationPageEx>(app.App.MainPage);
            Assert.IsType<Mobile.Views.en.TutorialPage>(app.CurrentPage);
            // The tutorial shows a local HTML file, so its WebView source must name a path that
            // exists on disk.
            Assert.True(File.Exists(((UrlWebViewSource)app.Find<WebView>().Source).Url));

            app.Tap("Start");
            Assert.IsType<Mobile.Views.en.AgreementPage>(app.CurrentPage);

            using var later = app.Restart();
            Assert.IsType<Mobile.Views.en.AgreementPage>(later.CurrentPage);
            // The terms page is the only page on the stack, so there is nothing to go back to.
            Assert.Single(later.App.MainPage.Navigation.NavigationStack);
        }

        // The first start's language: the culture's entry in culture_mapping.json, else English;
        // once stored it no longer follows the culture.
        [Fact]
        public void StartLanguageFollowsCultureMapThenStaysStored()
        {
            using (var ja = AppHarness.Start("ja-JP"))
            {
                Assert.IsType<Mobile.Views.ja.TutorialPage>(ja.CurrentPage);
                // The culture now maps to English, yet the Japanese pages still open because the
                // language was stored on the first start.
                using var later = ja.Restart("en-US");
                Assert.IsType<Mobile.Views.ja.AgreementPage>(later.CurrentPage);
            }
            using (var other = AppHarness.Start("fr-FR"))
            {
                Assert.IsType<Mobile.Views.en.TutorialPage>(other.CurrentPage);
            }
        }

        /// <summary>
        /// Maps each language code to its view folder. The hyphen is dropped because it cannot
        /// appear in a namespace name.
        /// </summary>
        static readonly (string Code, string Folder)[] Languages =
            { ("ja", "ja"), ("en", "en"), ("zh-cn", "zhcn"), ("zh-tw", "zhtw"), ("ko", "ko") };

        // Every page of every language opens through the app's own navigation, with its view model.
        [Fact]
        public async Task EveryRegisteredPageOpens()
        {
            using var app = AppHarness.Start("en-US");
            var views = typeof(App).Assembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(Page)) && t.Namespace.StartsWith("RenteVan.Mobile.Views.")).ToList();
            var opened = 0;
            foreach (var (code, folder) in Languages)
            {
                // as the language setting does
                Application.Current.Properties[Constants.AppPropertiesKey.Language] = code;
                foreach (var view in views.Where(t => t.Namespace == "RenteVan.Mobile.Views." + folder))
                {
                    // Each page gets a new declaration filled with maximal dummy data, and the
                    // same parameter set goes to every page.
                    var declaration = new DeclarationService().CreateDeclaration();
                    declaration.CustomsDeclaration = TestData.GetDummyMaxData();
                    var parameters = new NavigationParameters
                    {
                        { "customsDeclaration", declaration },
                        { "pageNumber", 1 },
                        { "otherArticleNo", 1 },
                        { "filePath", code + "/Information/index.html" },
                        { "pageTitle", "help" },
                    };
                    // The leading slash makes this an absolute URI, so the stack is rebuilt as
                    // NavigationPageEx with the page on top. The page is addressed by language
                    // code and class name.
                    await app.Navigation.NavigateAsync($"/NavigationPageEx/{code}.{view.Name}", parameters);
                    Assert.IsType(view, app.CurrentPage);
                    Assert.Equal("RenteVan.Mobile.ViewModels." + view.Name + "ViewModel", app.CurrentPage.BindingContext?.GetType().FullName);
                    opened++;
                }
            }
            // The lower bound catches a type filter that silently matches too few pages, which
            // would leave the loop with little to check.
            Assert.True(opened >= 100, $"{opened} pages opened");
        }
    }
}
