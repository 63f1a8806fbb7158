using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using AiForms.Renderers;
using RenteVan.Mobile;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using RenteVan.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace RenteVan.Tests
{
    // Jobs 2 to 9 worked from the start through the real pages, as a user would.
    public class DeclarationFlowTests
    {
        // The page's views, with those in the cells of its settings tables.
        static IEnumerable<Element> Views(Page page) =>
            page.Descendants().Concat(page.Descendants().OfType<SettingsView>().SelectMany(t => t.Root.SelectMany(s => s))
                .OfType<ViewCell>().SelectMany(c => c.View.Descendants().Prepend(c.View)));

        static T Field<T>(AppHarness app, string placeholder) where T : InputView =>
            Views(app.CurrentPage).OfType<T>().Single(v => (v as Entry)?.Placeholder == placeholder || (v as Editor)?.Placeholder == placeholder);

        // Types one key at a time into an entry or editor; the app may refuse a key.
        static void Type(InputView view, string text)
        {
            foreach (var key in text)
            {
                view.Text = (view.Text ?? "") + key;
            }
        }

        // Chooses the item; where the picker itself takes no tap (Android), its row's tap opens the list.
        static void Pick(Picker picker, string item)
        {
            if (!picker.IsEnabled)
            {
                AppHarness.Tap((View)picker.Parent);
            }
            picker.SelectedIndex = picker.Items.IndexOf(item);
        }

        static Picker PickerNamed(AppHarness app, string styleId) =>
            Views(app.CurrentPage).OfType<Picker>().Single(p => p.StyleId == styleId);

        static ToolbarItem Next(AppHarness app) => app.CurrentPage.ToolbarItems.Single();

        static string Url(AppHarness app) => ((UrlWebViewSource)app.Find<WebView>().Source).Url;

        // The reader scrolls to the end of the page: its script then loads "index.html?bottom", which the
        // WebView's renderer reports as Navigating.
        static void ScrollToEnd(AppHarness app)
        {
            var url = Url(app) + "?bottom";
            app.Find<WebView>().SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url));
        }

        static RenteVan.Models.CustomsDeclaration Saved() => new DeclarationService().GetCustomsDeclarations().Single().CustomsDeclaration;

        static void FillBasicInfo(AppHarness app)
        {
            app.Tap("Start");
            app.Tap("Agree");
            app.Tap("New");
            Type(Field<Entry>(app, "Passport No."), "TK1234567");
            Type(Field<Entry>(app, "Name (e.g. Zeikan Taro)"), "TARO ZEIKAN");
            Pick(PickerNamed(app, "Occupations"), "Student");
            Type(Field<Entry>(app, "Tel (e.g. 0312340000)"), "0312340000");
            Pick(PickerNamed(app, "Prefectures"), "Tokyo");
            app.Tap("Next");
        }

        static void ChooseDeparturePoint(AppHarness app, string typed, string choice)
        {
            AppHarness.Tap((View)Field<Entry>(app, "Departure point").Parent);
            app.Type("entryDeparture", typed);
            AppHarness.TapRow(app.Find<ListView>(), choice);
            app.Tap("OK");
        }

        static void FillArrivalInfo(AppHarness app)
        {
            Type(Field<Entry>(app, "Flight No. / Vessel name (e.g. ZZ1234)"), "ZZ1234");
            ChooseDeparturePoint(app, "SEO", "SEOUL");
            app.Tap("Next");
        }

        static void Answer(AppHarness app, string answer)
        {
            ScrollToEnd(app);
            app.Tap(answer);
        }

        // Job 2: the terms come in the language; choosing another reloads them in it; Agree shows the notice
        // for Chinese and Korean, then the list of declarations.
        [Fact]
        public void TermsFollowTheChosenLanguageAndAgreeOpensTheList()
        {
            using var app = AppHarness.Start("en-US");
            app.Tap("Start");
            Assert.EndsWith("/en/Agreement/index.html", Url(app));

            Pick(app.Find<Picker>("LanguageChoice"), "Chinese Simplified (简体中文)");
            Assert.IsType<Mobile.Views.zhcn.AgreementPage>(app.CurrentPage);
            Assert.EndsWith("/zh-cn/Agreement/index.html", Url(app));
            Assert.Equal("zh-cn", Application.Current.Properties[Constants.AppPropertiesKey.Language]);

            app.Tap("同意");
            var notice = Assert.Single(app.Dialogs);
            Assert.Equal("我知道了", notice.Cancel);
            Assert.Contains("A-Z", notice.Message);
            Assert.IsType<Mobile.Views.zhcn.FilerPage>(app.CurrentPage);
        }

        // Job 3: the list shows each saved declaration with its name, arrival date and update time, newest
        // first; New starts a declaration.
        [Fact]
        public void ListShowsSavedDeclarationsAndNewStartsOne()
        {
            using var first = AppHarness.Start("en-US");
            var service = new DeclarationService();
            foreach (var name in new[] { "HANAKO ZEIKAN", "TARO ZEIKAN" })
            {
                var declaration = service.CreateDeclaration();
                declaration.CustomsDeclaration.BasicInfo.Name = name;
                declaration.CustomsDeclaration.ImmigrationInfo.ImmigrationDate = new DateTime(2030, 4, 1);
                service.AddCustomsDeclaration(declaration, true);
            }

            using var app = first.Restart();
            app.Tap("Agree");
            var rows = app.Find<ListView>().TemplatedItems.Cast<ViewCell>()
                .Select(c => c.View.Descendants().OfType<Label>().Select(l => l.Text).ToList()).ToList();
            Assert.Equal(new[] { "TARO ZEIKAN", "HANAKO ZEIKAN" }, rows.Select(r => r[0]));
            Assert.Matches(@"^Arrival date : 2030/04/01  Updated : \d{4}/\d{2}/\d{2} \d{2}:\d{2}$", rows[0][1]);

            app.Tap("New");
            Assert.IsType<Mobile.Views.en.BasicInfoPage>(app.CurrentPage);
        }

        // Job 4: each field is checked as it is typed (a letter in the phone number is refused with a
        // vibration); Next stays off while the address is empty, then saves the declaration and goes on.
        [Fact]
        public void BasicInfoIsCheckedAsTypedAndNextSavesIt()
        {
            using var app = AppHarness.Start("en-US");
            app.Tap("Start");
            app.Tap("Agree");
            app.Tap("New");
            Type(Field<Entry>(app, "Passport No."), "TK1234567");
            Type(Field<Entry>(app, "Name (e.g. Zeikan Taro)"), "TARO ZEIKAN");
            Pick(PickerNamed(app, "Occupations"), "Student");
            var vibrations = Vibration.Vibrations.Count;
            var telephone = Field<Entry>(app, "Tel (e.g. 0312340000)");
            Type(telephone, "03x1234");
            Assert.Equal("031234", telephone.Text);
            Assert.Equal(vibrations + 1, Vibration.Vibrations.Count);
            Assert.False(Next(app).IsEnabled);

            Type(Field<Editor>(app, "Municipality (city, ward, etc.)"), "Chiyoda-ku");
            Type(Field<Editor>(app, "Subsequent address"), "1-1 Chiyoda");
            Pick(PickerNamed(app, "Prefectures"), "Tokyo");
            app.Tap("Next");
            Assert.IsType<Mobile.Views.en.ImmigrationInfoPage>(app.CurrentPage);
            var saved = Saved().BasicInfo;
            Assert.Equal(new[] { "TK1234567", "TARO ZEIKAN", "4000", "031234", "13", "Chiyoda-ku", "1-1 Chiyoda" },
                new[] { saved.PassportNumber, saved.Name, saved.Occupation, saved.Telephone, saved.Prefecture, saved.City, saved.Address });
        }

        // Job 5 (ja): a postal code finds its address in address_master.csv; choosing it fills prefecture,
        // city and address of the basic info.
        [Fact]
        public void PostalCodeSearchFillsTheAddress()
        {
            using var app = AppHarness.Start("ja-JP");
            app.Tap("はじめる");
            app.Tap("同意する");
            app.Tap("新規登録");
            app.Tap("郵便番号による住所検索");
            Assert.IsType<Mobile.Views.ja.AddressSearchPage>(app.CurrentPage);
            // the postal list loads in the background as the page opens; a user types after it has
            var master = typeof(AddressSearchPageViewModel).GetField("_listAddressMaster", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.True(SpinWait.SpinUntil(() => master.GetValue(app.CurrentPage.BindingContext) != null, 5000));

            app.Type("entryPostalCode", "0600042");
            var list = app.Find<ListView>();
            Assert.Equal(new[] { "北海道 札幌市中央区 大通西 " }, list.ItemsSource.Cast<string>());
            AppHarness.TapRow(list, "北海道 札幌市中央区 大通西 ");
            Assert.IsType<Mobile.Views.ja.BasicInfoPage>(app.CurrentPage);
            Assert.Equal("北海道", ((PrefectureMaster)PickerNamed(app, "Prefectures").SelectedItem).Name);
            Assert.Equal("札幌市中央区", Field<Editor>(app, "郡・市区町村").Text);
            Assert.Equal("大通西", Field<Editor>(app, "以降の住所").Text);

            // a list that could not be read (as one not yet loaded) finds nothing, and the page stays
            var unread = new AddressSearchPageViewModel(null, DispatchProxy.Create<IMasterService, UnreadableMaster>());
            unread.PostalCodeText = "0600042";
            Assert.Empty(unread.ViewList);
        }

        public class UnreadableMaster : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) => throw new System.IO.IOException("address_master.csv");
        }

        // Job 6: arrival date, flight number, departure point and companions; Next saves them and opens
        // the first question.
        [Fact]
        public void ArrivalInfoNextSavesItAndOpensTheQuestions()
        {
            using var app = AppHarness.Start("en-US");
            FillBasicInfo(app);
            Assert.False(Next(app).IsEnabled);
            var date = app.Find<DatePicker>("ImmigrationDate");
            AppHarness.Tap((View)date.Parent);
            date.Date = new DateTime(2031, 5, 6);
            Type(Field<Entry>(app, "Flight No. / Vessel name (e.g. ZZ1234)"), "ZZ-1234");
            ChooseDeparturePoint(app, "SEO", "SEOUL");
            app.Find<Stepper>("FellowPassengerO20").Value = 2;
            Assert.Contains(Views(app.CurrentPage).OfType<Label>(), l => l.FormattedText?.ToString() == "2 persons");

            app.Tap("Next");
            Assert.Equal("Declaration info 1/8", app.CurrentPage.Title);
            var saved = Saved().ImmigrationInfo;
            Assert.Equal((new DateTime(2031, 5, 6), "ZZ1234", "SEOUL", 2u), (saved.ImmigrationDate, saved.FlightNo, saved.DeparturePoint, saved.FellowPassengerO20));
        }

        // Job 7: the departure points starting with the typed text are offered; the chosen one comes back
        // into the arrival info.
        [Fact]
        public void DepartureSuggestionsFilterAndTheChoiceComesBack()
        {
            using var app = AppHarness.Start("en-US");
            FillBasicInfo(app);
            AppHarness.Tap((View)Field<Entry>(app, "Departure point").Parent);
            Assert.IsType<Mobile.Views.en.SuggestionPage>(app.CurrentPage);
            var list = app.Find<ListView>();
            Assert.False(list.IsVisible);

            app.Type("entryDeparture", "lo");
            Assert.True(list.IsVisible);
            Assert.Equal(new[] { "LOS ANGELES", "LONDON" }, list.ItemsSource.Cast<string>());
            AppHarness.TapRow(list, "LONDON");
            Assert.Equal("LONDON", app.Find<Entry>("entryDeparture").Text);
            app.Tap("OK");
            Assert.IsType<Mobile.Views.en.ImmigrationInfoPage>(app.CurrentPage);
            Assert.Equal("LONDON", Field<Entry>(app, "Departure point").Text);
        }

        // Job 8: each of the 7 questions shows its explanation page; yes/no can be tapped once the reader
        // has reached its end, and the answer goes on to the next question. The help page opens from the
        // view model's HelpCommand (no question view offers it) and closes again.
        [Fact]
        public void QuestionsAreAnsweredAfterTheirExplanation()
        {
            using var app = AppHarness.Start("en-US");
            FillBasicInfo(app);
            FillArrivalInfo(app);

            app.ViewModel<QuestionPageViewModel>().HelpCommand.Execute("Information/index.html");
            Assert.IsType<Mobile.Views.en.HtmlPage>(app.CurrentPage);
            Assert.EndsWith("/en/Information/index.html", Url(app));
            app.Tap("Close");

            for (int n = 1; n <= 7; n++)
            {
                Assert.Equal($"Declaration info {n}/8", app.CurrentPage.Title);
                Assert.EndsWith($"/en/Question{n}/index.html", Url(app));
                Assert.False(app.Find<QuestionButtonView>().IsEnabled);
                Answer(app, n == 3 ? "Yes" : "No");
            }
            Assert.IsType<Mobile.Views.en.UnaccompaniedBaggagePage>(app.CurrentPage);
            Assert.Equal(new bool?[] { false, false, true, false, false, false, false }, Saved().YesNoQuestions.Select(q => q.Answer));
        }

        // Job 9: "yes" to unaccompanied baggage needs a count (digits only); the decision table then opens
        // the main articles. Back, after a look at the help page (HelpCommand; no view offers it), "no"
        // clears the count and the table goes straight to the review, once.
        [Fact]
        public void BaggageAnswerAndCountPickTheNextPage()
        {
            using var app = AppHarness.Start("en-US");
            FillBasicInfo(app);
            FillArrivalInfo(app);
            for (int n = 1; n <= 7; n++)
            {
                Answer(app, "No");
            }
            Assert.EndsWith("/en/Question8/index.html", Url(app));
            Answer(app, "Yes");
            Assert.False(Next(app).IsEnabled);
            var count = app.Find<Entry>();
            AppHarness.Type(count, "x2");
            Assert.Equal("2", count.Text);
            app.Tap("Next");
            Assert.IsType<Mobile.Views.en.MainArticlesPage>(app.CurrentPage);
            Assert.Equal((true, "2"), (Saved().UnaccompaniedBaggage.Answer, Saved().UnaccompaniedBaggage.Count));

            app.App.MainPage.SendBackButtonPressed();
            app.ViewModel<UnaccompaniedBaggagePageViewModel>().HelpCommand.Execute("Information/index.html");
            app.Tap("Close");
            app.Tap("No");
            var stack = app.App.MainPage.Navigation.NavigationStack;
            Assert.IsType<Mobile.Views.en.ConfirmationPage>(stack[stack.Count - 1]);
            Assert.IsType<Mobile.Views.en.UnaccompaniedBaggagePage>(stack[stack.Count - 2]);
            Assert.Equal((false, ""), (Saved().UnaccompaniedBaggage.Answer, Saved().UnaccompaniedBaggage.Count));
        }
    }
}
