using System;
using System.Collections.Generic;
using System.Linq;
using AiForms.Renderers;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using RenteVan.QRCode.Util;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using En = RenteVan.Mobile.Views.en;

namespace RenteVan.Tests
{
    // Jobs 11, 14-17: the list of declarations and what is reached from it, worked as a user does.
    public class ManageDeclarationTests
    {
        // A declaration as jobs 4-9 leave it: every page filled, question 1 answered yes (so other articles are
        // asked for) and one companion.
        static DeclarationInfo Finished(DeclarationService service, string name)
        {
            var declaration = service.CreateDeclaration();
            var customs = declaration.CustomsDeclaration;
            customs.BasicInfo = new RenteVan.Models.BasicInfo
            {
                Name = name, PassportNumber = "TR1234567", Occupation = "1000", Telephone = "0312345678",
                Prefecture = "13", City = "Chiyoda", Address = "1-1 Kasumigaseki",
            };
            declaration.OccupationKey = 1;
            declaration.PrefectureKey = 13;
            customs.ImmigrationInfo = new RenteVan.Models.ImmigrationInfo
            {
                ImmigrationDate = new DateTime(2030, 4, 1), FlightNo = "JL123", DeparturePoint = "Seoul", FellowPassengerO20 = 1,
            };
            customs.YesNoQuestions.ForEach(q => q.Answer = false);
            customs.YesNoQuestions[0].Answer = true;
            customs.UnaccompaniedBaggage.Answer = false;
            service.AddCustomsDeclaration(declaration, true);
            return declaration;
        }

        // First start in English: tutorial, Start, terms, Agree; what save() stores before Agree is listed.
        static AppHarness OpenList(Action<DeclarationService> save)
        {
            var app = AppHarness.Start("en-US");
            app.Tap("Start");
            save(new DeclarationService());
            app.Tap("Agree");
            Assert.IsType<En.FilerPage>(app.CurrentPage);
            return app;
        }

        static List<string> Labels(Element element) => element.Descendants().OfType<Label>().Select(l => l.Text).ToList();

        static List<ViewCell> Cells(ListView list) => ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<ViewCell>().ToList();

        // Taps the first row of the page's list that shows this text; the dialogs that follow get the answers in turn.
        static void TapRow(AppHarness app, string text, params string[] answers)
        {
            var list = app.Find<ListView>();
            var row = Cells(list).FindIndex(c => Labels(c.View).Contains(text));
            var queue = new Queue<string>(answers);
            app.Answer = d => queue.Dequeue();
            AppHarness.TapRow(list, list.ItemsSource.Cast<object>().ElementAt(row));
            Assert.Empty(queue);
        }

        // The page's views, with those in the cells of its settings table.
        static List<Element> Views(Page page) =>
            page.Descendants().Concat(page.Descendants().OfType<SettingsView>().SelectMany(t => t.Root.SelectMany(s => s))
                .OfType<ViewCell>().SelectMany(c => c.View.Descendants().Prepend(c.View))).ToList();

        static List<string> EntryTexts(Page page) => Views(page).OfType<Entry>().Select(e => e.Text).ToList();

        static string WebPage(AppHarness app) => ((UrlWebViewSource)app.Find<WebView>().Source).Url;

        // Reads the QR image as a scanner would, one module per 4 px as the page sizes it.
        static string Scan(ZXing.Common.BitMatrix image)
        {
            var modules = image.Width / 4;
            var bits = Enumerable.Range(0, modules).Select(y => Enumerable.Range(0, modules).Select(x => image[x * 4, y * 4]).ToArray()).ToArray();
            var result = new ZXing.QrCode.Internal.Decoder().decode(bits, null);
            Assert.NotNull(result);
            return result.Text;
        }

        // Job 11: on question 1's "yes" an article is needed before OK; the user picks an article, a letter in the
        // count is refused (the phone vibrates), help opens and closes, a second article is added and deleted,
        // OK saves the one article and goes on to the review, and back there No.1 is deleted.
        [Fact]
        public void OtherArticlesAreEnteredAddedRemovedAndDecided()
        {
            using var app = OpenList(s => Finished(s, "ZEIKAN TARO"));
            TapRow(app, "ZEIKAN TARO", "Edit", "Continue");
            for (var page = 0; page < 10; page++)
            {
                app.Tap("Next");  // basic info, arrival, questions 1-7 and the baggage, as saved
            }
            Assert.Equal("Other articles(No.1)", app.CurrentPage.Title);
            Button Button(string text) => Views(app.CurrentPage).OfType<Button>().Single(b => b.Text == text);
            Entry Entry(string placeholder) => Views(app.CurrentPage).OfType<Entry>().Single(e => e.Placeholder == placeholder);
            void Pick(string picker, string item)
            {
                var view = app.Find<Picker>(picker);
                AppHarness.Tap((View)view.Parent);
                view.SelectedIndex = view.Items.IndexOf(item);
            }
            Assert.False(Button("OK").IsEnabled);

            Pick("HSCodes", "Wristwatches");
            var vibrations = Vibration.Vibrations.Count;
            AppHarness.Type(Entry("Enter amount"), "2x");
            Assert.Equal("2", Entry("Enter amount").Text);
            Assert.Equal(vibrations + 1, Vibration.Vibrations.Count);
            Pick("CounterWords", "piece(s)");
            AppHarness.Type(Entry("Enter price"), "12000");
            Assert.Equal("12 000", Entry("Enter price").Text);

            AppHarness.Tap(Views(app.CurrentPage).OfType<QuestionHelp>().Single());
            Assert.IsType<En.HtmlPage>(app.CurrentPage);
            Assert.EndsWith("/en/Information/index.html", WebPage(app));
            app.Tap("Close");
            Assert.Equal("Other articles(No.1)", app.CurrentPage.Title);

            AppHarness.Tap(Button("Add item"));
            Assert.Equal("Other articles(No.2)", app.CurrentPage.Title);
            Pick("HSCodes", "Cosmetics");
            AppHarness.Tap(Button("Delete"));
            Assert.Equal("Other articles(No.1)", app.CurrentPage.Title);

            AppHarness.Tap(Button("OK"));
            Assert.IsType<En.ConfirmationPage>(app.CurrentPage);
            var article = new DeclarationService().GetCustomsDeclarations().Single().CustomsDeclaration.OtherArticles.Single();
            Assert.Equal(("910211", "2", "1", "12000"), (article.Code, article.Count, article.CounterWord, article.MarketValue));

            // deleting No.1 rebuilds the stack as the decision table has it: no main articles, the baggage page under it
            app.App.MainPage.SendBackButtonPressed();
            AppHarness.Tap(Button("Delete"));
            Assert.Equal("Other articles(No.1)", app.CurrentPage.Title);
            var stack = app.App.MainPage.Navigation.NavigationStack;
            Assert.IsType<En.UnaccompaniedBaggagePage>(stack[stack.Count - 2]);
        }

        // Job 14: issuing from the list shows the review, then the QR code with name and dates; the image scans
        // back to the declaration. Complete on a new declaration with a companion offers a family declaration;
        // once completed, issuing it again offers none.
        [Fact]
        public void IssuedDeclarationShowsItsQRCodeAndOffersAFamilyDeclarationOnce()
        {
            using var app = OpenList(s =>
            {
                Finished(s, "ZEIKAN TARO");
                // question 2 lets the main articles stay empty when the other articles are complete, but its
                // city is not in Latin letters
                var kanji = Finished(s, "ZEIKAN HANAKO");
                kanji.CustomsDeclaration.BasicInfo.City = "千代田区";
                kanji.CustomsDeclaration.YesNoQuestions.ForEach(q => q.Answer = false);
                kanji.CustomsDeclaration.YesNoQuestions[1].Answer = true;
                kanji.CustomsDeclaration.OtherArticles.Add(new RenteVan.Models.OtherArticle { Code = "910211", Count = "1", MarketValue = "300000" });
                s.UpdateCustomsDeclaration(kanji, true);
            });
            TapRow(app, "ZEIKAN HANAKO", "Cancel");
            Assert.Equal(new[] { "Issue QR code" }, app.Dialogs.Last().Disabled);
            TapRow(app, "ZEIKAN TARO", "Issue QR code");
            Assert.IsType<En.ConfirmationPage>(app.CurrentPage);
            app.Tap("Proceed");
            Assert.IsType<En.QRCodePage>(app.CurrentPage);
            var labels = Labels(app.CurrentPage);
            Assert.Contains("ZEIKAN TARO", labels);
            Assert.Contains(labels, l => l.StartsWith("Arrival date : 2030/04/01  Updated (UTC) : "));
            var payload = ProtoBufEncoder.Decode(Convert.FromBase64String(Scan(app.Find<MyZXingBarcodeImageView>().Matrix)), null);
            Assert.Equal(("ZEIKAN TARO", "JL123", "002"), (payload.BasicInfo.Name, payload.ImmigrationInfo.FlightNo, payload.Language));

            app.Answer = d => "Yes";
            app.Tap("Complete");
            Assert.Equal("Do you want to make a declaration for a family member travelling with you?", app.Dialogs.Last().Message);
            Assert.IsType<En.BasicInfoPage>(app.CurrentPage);
            Assert.IsType<En.FilerPage>(app.App.MainPage.Navigation.NavigationStack[0]);
            var family = new DeclarationService().GetCustomsDeclarations().Single(d => d.CustomsDeclaration.BasicInfo.Name == null);
            Assert.Equal(1u, family.CustomsDeclaration.ImmigrationInfo.FellowPassengerO20);

            using var later = app.Restart();
            later.Tap("Agree");
            TapRow(later, "ZEIKAN TARO", "Issue QR code");
            later.Tap("Proceed");
            later.Tap("Complete");
            Assert.Single(later.Dialogs);
            Assert.IsType<En.FilerPage>(later.CurrentPage);
        }

        // Job 15: an old-version declaration is migrated with a notice (answers and articles cleared, so it cannot
        // be issued; the others stay as they were) and deleted only once confirmed; edit, add family (arrival and
        // companions kept) and copy open basic info with what each carries.
        [Fact]
        public void SavedDeclarationIsMigratedDeletedEditedExtendedAndCopied()
        {
            using var app = OpenList(s =>
            {
                Finished(s, "ZEIKAN TARO");
                var old = s.CreateDeclaration();
                old.CustomsDeclaration.Version = "1";
                old.CustomsDeclaration.BasicInfo.Name = "OLD HANAKO";
                old.CustomsDeclaration.YesNoQuestions.RemoveAt(6);
                old.CustomsDeclaration.YesNoQuestions.ForEach(q => q.Answer = true);
                old.CustomsDeclaration.OtherArticles.Add(new RenteVan.Models.OtherArticle { Code = "910211", Count = "1" });
                old.HSKeys[0] = 3;
                s.AddCustomsDeclaration(old, true);
            });
            DeclarationInfo Stored(string name) => new DeclarationService().GetCustomsDeclarations().SingleOrDefault(d => d.CustomsDeclaration.BasicInfo.Name == name);

            TapRow(app, "OLD HANAKO", "Close", "Cancel");
            Assert.Equal("Notice", app.Dialogs[0].Title);
            Assert.Equal(new[] { "Issue QR code" }, app.Dialogs[1].Disabled);
            var migrated = Stored("OLD HANAKO");
            Assert.Equal("2", migrated.CustomsDeclaration.Version);
            Assert.Equal(7, migrated.CustomsDeclaration.YesNoQuestions.Count(q => q.Answer == null));
            Assert.Empty(migrated.CustomsDeclaration.OtherArticles);
            Assert.Equal(0, migrated.HSKeys[0]);
            Assert.True(Stored("ZEIKAN TARO").CustomsDeclaration.YesNoQuestions[0].Answer);

            TapRow(app, "OLD HANAKO", "Delete", "Cancel");
            Assert.NotNull(Stored("OLD HANAKO"));
            TapRow(app, "OLD HANAKO", "Delete", "Delete");
            Assert.Null(Stored("OLD HANAKO"));
            Assert.Single(Cells(app.Find<ListView>()));

            TapRow(app, "ZEIKAN TARO", "Edit", "Continue");
            Assert.IsType<En.BasicInfoPage>(app.CurrentPage);
            Assert.Contains("ZEIKAN TARO", EntryTexts(app.CurrentPage));

            app.App.MainPage.SendBackButtonPressed();
            TapRow(app, "ZEIKAN TARO", "Add family member");
            Assert.IsType<En.BasicInfoPage>(app.CurrentPage);
            Assert.Contains("0312345678", EntryTexts(app.CurrentPage));
            Assert.DoesNotContain("ZEIKAN TARO", EntryTexts(app.CurrentPage));
            var arrival = Stored(null).CustomsDeclaration.ImmigrationInfo;
            Assert.Equal(("JL123", 1u), (arrival.FlightNo, arrival.FellowPassengerO20));

            // the back key brings the list back up to date
            app.App.MainPage.SendBackButtonPressed();
            Assert.Equal(2, Cells(app.Find<ListView>()).Count());
            TapRow(app, "ZEIKAN TARO", "Copy");
            Assert.IsType<En.BasicInfoPage>(app.CurrentPage);
            Assert.Contains("ZEIKAN TARO", EntryTexts(app.CurrentPage));
            Assert.DoesNotContain("0312345678", EntryTexts(app.CurrentPage));
            Assert.Equal(3, new DeclarationService().GetCustomsDeclarations().Count);
        }

        static void OpenMenu(AppHarness app) =>
            AppHarness.Tap(NavigationPage.GetTitleView(app.CurrentPage).Descendants().OfType<Label>().Single(l => l.Text == "Menu"));

        // Job 16: Menu, Language, Japanese, Done: the list opens anew in Japanese, and so does the next start.
        [Fact]
        public void LanguageChosenInTheMenuReopensTheListInThatLanguage()
        {
            using var app = OpenList(s => Finished(s, "ZEIKAN TARO"));
            OpenMenu(app);
            TapRow(app, "Language");
            Assert.IsType<En.LanguageSettingPage>(app.CurrentPage);
            TapRow(app, "Japanese (日本語)");
            app.Tap("Done");

            Assert.IsType<Mobile.Views.ja.FilerPage>(app.CurrentPage);
            Assert.Single(app.App.MainPage.Navigation.NavigationStack);
            Assert.Contains(Labels(Cells(app.Find<ListView>()).Single().View), l => l.StartsWith("入国日 : 2030/04/01"));
            using var later = app.Restart("en-US");
            Assert.IsType<Mobile.Views.ja.AgreementPage>(later.CurrentPage);
        }

        // Job 17: the menu opens the tutorial (without Start), Q&A and licences pages, and the privacy policy in the browser.
        [Fact]
        public void MenuOpensTutorialQandALicencesAndPrivacyPolicy()
        {
            using var app = OpenList(s => { });
            OpenMenu(app);
            void Back() => app.App.MainPage.SendBackButtonPressed();

            TapRow(app, "How to use this app");
            Assert.IsType<En.TutorialPage>(app.CurrentPage);
            Assert.EndsWith("/en/Tutorial/index.html", WebPage(app));
            Assert.False(((View)app.Find<Button>(b => b.Text == "Start").Parent).IsVisible);
            Back();
            TapRow(app, "Q&A");
            Assert.IsType<En.QandAPage>(app.CurrentPage);
            Assert.EndsWith("/en/QandA/index.html", WebPage(app));
            Back();
            TapRow(app, "Open source licenses");
            Assert.IsType<En.OSSLicensePage>(app.CurrentPage);
            Assert.EndsWith("/en/License/index.html", WebPage(app));
            Back();

            TapRow(app, "Privacy policy");
            Assert.IsType<En.MenuPage>(app.CurrentPage);
            Assert.Equal(new Uri("https://www.customs.go.jp/english/privacy.htm"), Browser.OpenedPages.Last());
        }
    }
}
