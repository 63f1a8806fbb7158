using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AiForms.Renderers;
using Prism.Navigation;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using RenteVan.Mobile.ViewModels;
using RenteVan.Models;
using RenteVan.QRCode.Util;
using Xamarin.Forms;
using Xunit;

namespace RenteVan.Tests
{
    public class DeclarationPagesTests
    {
        // A stored declaration with the 7 answers and the unaccompanied-baggage answer (the decision tables' key).
        static DeclarationInfo Declaration(params bool[] answers)
        {
            var service = new DeclarationService();
            var declaration = service.CreateDeclaration();
            for (int i = 0; i < 7; i++)
            {
                declaration.CustomsDeclaration.YesNoQuestions[i].Answer = answers[i];
            }
            declaration.CustomsDeclaration.UnaccompaniedBaggage.Answer = answers[7];
            service.AddCustomsDeclaration(declaration, true);
            return declaration;
        }

        // Opens a page through the app's navigation service, as a view model does.
        static void Navigate(AppHarness app, string name, DeclarationInfo declaration)
        {
            var navigation = (INavigationService)typeof(Prism.Autofac.PrismApplication)
                .GetProperty("NavigationService", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(app.App);
            navigation.NavigateAsync(name, new NavigationParameters { { "customsDeclaration", declaration } }).GetAwaiter().GetResult();
        }

        // The page's views, with those in the cells of its settings tables.
        static IEnumerable<Element> Views(Page page) =>
            page.Descendants().Concat(page.Descendants().OfType<SettingsView>().SelectMany(t => t.Root.SelectMany(s => s))
                .OfType<ViewCell>().SelectMany(c => c.View.Descendants().Prepend(c.View)));

        static List<string> Texts(Element element) =>
            element.Descendants().OfType<Label>().Select(l => l.FormattedText?.ToString() ?? l.Text).ToList();

        // Job 10: with question 2 and the baggage answered yes, the table wants a non-zero amount; a letter is
        // refused, "0" is not enough, a count shows in digit groups and Next goes on to the other articles.
        [Fact]
        public void MainArticlesFollowTheDecisionTable()
        {
            using var app = AppHarness.Start("en-US");
            var declaration = Declaration(false, true, false, false, false, false, false, true);
            Navigate(app, "/NavigationPageEx/en.MainArticlesPage", declaration);
            Assert.IsType<Mobile.Views.en.MainArticlesPage>(app.CurrentPage);
            var next = app.CurrentPage.ToolbarItems.Single();
            Assert.False(next.IsEnabled);

            app.Type("EntryPerfume", "x");
            Assert.True(string.IsNullOrEmpty(app.Find<Entry>("EntryPerfume").Text));
            app.Type("EntryAlcohol", "0");
            Assert.False(next.IsEnabled);

            app.Type("EntryCigarettes", "12345");
            Assert.Equal("12 345", app.Find<Entry>("EntryCigarettes").Text);
            Assert.Equal("12345", declaration.CustomsDeclaration.MainArticle.TobaccoCigarettes);
            app.Tap("Proceed");
            Assert.IsType<Mobile.Views.en.OtherArticleInputPage>(app.CurrentPage);
        }

        // Job 12: the article's currency row opens the main list, its footer the regions, a region its
        // currencies; Done writes the currency into the article and shows the article again.
        [Fact]
        public void CurrencyChosenThroughRegionComesBackIntoTheArticle()
        {
            using var app = AppHarness.Start("en-US");
            var declaration = Declaration(true, false, false, false, false, false, false, false);
            Navigate(app, "/NavigationPageEx/en.OtherArticleInputPage", declaration);
            var article = app.ViewModel<OtherArticleInputPageViewModel>();
            Views(app.CurrentPage).OfType<Picker>().First().SelectedItem = article.HSCodes.Single(h => h.Code == "420221");
            AppHarness.Tap(Views(app.CurrentPage).OfType<StackLayout>().Single(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => t.Command == article.CurrencySelectCommand)));
            Assert.IsType<Mobile.Views.en.MainCurrencySelectionPage>(app.CurrentPage);

            // a pick, then the list shown again with a currency of another region: nothing is marked, so no Decide
            var decide = app.CurrentPage.ToolbarItems.Single();
            var main = app.Find<ListView>();
            AppHarness.TapRow(main, main.ItemsSource.Cast<CurrencyUnitMaster>().First());
            Assert.True(decide.IsEnabled);
            ((INavigatingAware)app.CurrentPage.BindingContext).OnNavigatingTo(new NavigationParameters { { "selectedCurrency", 13 } });
            Assert.False(decide.IsEnabled);

            var footer = (View)app.Find<ListView>().Footer;
            AppHarness.Tap(footer.Descendants().OfType<StackLayout>().Single(s => s.GestureRecognizers.Count > 0));
            Assert.IsType<Mobile.Views.en.CurrencyAreaSelectionPage>(app.CurrentPage);
            AppHarness.TapRow(app.Find<ListView>(), "Europe");
            Assert.IsType<Mobile.Views.en.CurrencySelectionPage>(app.CurrentPage);
            Assert.Equal("Europe", app.CurrentPage.Title);

            var list = app.Find<ListView>();
            AppHarness.TapRow(list, list.ItemsSource.Cast<CurrencyUnitMaster>().Single(c => c.Code == "GBP"));
            app.Tap("Done");
            Assert.IsType<Mobile.Views.en.OtherArticleInputPage>(app.CurrentPage);
            Assert.Equal("Pound sterling (GBP)", app.ViewModel<OtherArticleInputPageViewModel>().SelectedCurrency);
            Assert.Equal(13, declaration.CurrencyKeys[0]);
        }

        // Job 13: the review shows each section (an empty amount without its unit) and the other articles with
        // their master names, and goes on to the QR code of this declaration.
        [Fact]
        public void ReviewShowsTheDeclarationAndGoesOnToTheQRCode()
        {
            using var app = AppHarness.Start("en-US");
            var declaration = Declaration(true, false, false, false, false, false, false, true);
            var customs = declaration.CustomsDeclaration;
            customs.BasicInfo.Name = "ZEIKAN TARO";
            customs.ImmigrationInfo.ImmigrationDate = new DateTime(2030, 4, 1);
            customs.ImmigrationInfo.FlightNo = "JL123";
            customs.UnaccompaniedBaggage.Count = "2";
            customs.MainArticle.Perfume = "3";
            customs.MainArticle.AlcoholieBeverages = "";
            customs.OtherArticles.Add(new OtherArticle { Code = "420221", Count = "1", CounterWord = "1", MarketValue = "50000", CurrencyUnitCode = "JPY" });
            customs.OtherArticles.Add(new OtherArticle { Code = "910211", Count = "2", CounterWord = "1", MarketValue = "300", CurrencyUnitCode = "USD" });
            Navigate(app, "/NavigationPageEx/en.ConfirmationPage", declaration);
            Assert.IsType<Mobile.Views.en.ConfirmationPage>(app.CurrentPage);

            var list = app.Find<ListView>();
            var header = Texts((Element)list.Header);
            Assert.Contains("ZEIKAN TARO", header);
            Assert.Contains("2030/04/01", header);
            Assert.Contains("JL123", header);
            var q1 = header.IndexOf("1/8");
            Assert.Equal(new[] { "Yes", "2/8", "No" }, header.Skip(q1 + 1).Take(3));
            Assert.Contains("Yes 2", header);
            Assert.Contains("3 oz", header);
            Assert.DoesNotContain(" bottles", header);  // left empty
            Assert.DoesNotContain(" sticks", header);   // never entered
            var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<ViewCell>().Select(c => Texts(c.View)).ToList();
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "Description of other goods(No.2)", "Wristwatches", "Quantity", "2 piece(s)", "Market value", "300", "Unit", "US dollar (USD)" }, rows[1]);

            app.Tap("Proceed");
            Assert.IsType<Mobile.Views.en.QRCodePage>(app.CurrentPage);
            var payload = ProtoBufEncoder.Decode(Convert.FromBase64String(app.ViewModel<QRCodePageViewModel>().BarcodeValue), null);
            Assert.Equal("ZEIKAN TARO", payload.BasicInfo.Name);
            Assert.Equal("910211", payload.OtherArticles[1].Code);

            // a declaration with no arrival info shows it as "-"
            customs.ImmigrationInfo = null;
            Navigate(app, "/NavigationPageEx/en.ConfirmationPage", declaration);
            app.Tap("Proceed");
            Assert.StartsWith("Arrival date : -  ", app.ViewModel<QRCodePageViewModel>().Detail.Value);
        }

        // Job 11 on an iOS phone, in every language: the unit picker can be used only while the chosen article
        // may be edited.
        [Fact]
        public void OnIOSTheUnitPickerFollowsTheArticleLock()
        {
            using var app = AppHarness.Start("en-US");
            ((Headless.PlatformServices)Device.PlatformServices).RuntimePlatform = Device.iOS;
            foreach (var code in new[] { "ja", "en", "zh-cn", "zh-tw", "ko" })
            {
                Application.Current.Properties[Mobile.Constants.AppPropertiesKey.Language] = code;
                Navigate(app, $"/NavigationPageEx/{code}.OtherArticleInputPage", Declaration(true, false, false, false, false, false, false, false));
                var article = app.ViewModel<OtherArticleInputPageViewModel>();
                var pickers = Views(app.CurrentPage).OfType<Picker>().ToList();
                var codes = pickers.Single(p => p.ItemsSource == article.HSCodes);
                var units = pickers.Single(p => p.ItemsSource == article.CounterWords);
                Assert.False(units.IsEnabled, code);
                codes.SelectedItem = article.HSCodes.Single(h => h.Code == "420221");
                Assert.True(units.IsEnabled, code);
                codes.SelectedItem = article.HSCodes.Single(h => h.Key == 1);
                Assert.False(units.IsEnabled, code);
            }
        }
    }
}
