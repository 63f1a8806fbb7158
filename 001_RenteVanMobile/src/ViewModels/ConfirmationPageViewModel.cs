/*
 * Shows a received declaration for review and hands the same object on to the QR code page. On
 * navigation, OnNavigatingTo copies the declaration's parts into bindable properties. Codes such
 * as occupation, prefecture, item, counter word and currency are looked up in the master lists for
 * the current language, and the yes/no answers become fixed strings. The language read in the
 * constructor sets both the master and string lookups and the prefix of the next page name, so it
 * must be known before OnNavigatingTo runs. NavigationCommand then sends the unchanged declaration
 * onward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using RenteVan.Models;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    /// <summary>
    /// 申告内容確認画面。受け取った申告データを表示し、QRコード表示画面へ渡す。
    /// コード値（職業・都道府県・品名・単位・通貨）は表示言語のマスタ名に置き換えて表示する。
    /// </summary>
    public class ConfirmationPageViewModel : BindableBase, INavigatingAware
    {
        /// <summary>
        /// その他物品の一行分（行テンプレートの No, Name, Count, Price, CurrencyUnit）
        /// </summary>
        public class OtherArticleItem
        {
            /// <summary>
            /// One-based position in the list, taken from the Select index plus one.
            /// </summary>
            public int No { get; set; }
            public string Name { get; set; }
            public string Count { get; set; }
            public string Price { get; set; }
            public string CurrencyUnit { get; set; }
        }

        /// <summary>
        /// Kept exactly as received so that NavigateAsync can pass it on to the next page
        /// unchanged.
        /// </summary>
        DeclarationInfo declaration;
        readonly INavigationService navigationService;
        readonly IMasterService masterService;
        readonly IStringResourceService stringResourceService;
        /// <summary>
        /// Language code such as "ja", used as the page-name prefix and as the key for master and
        /// string lookups.
        /// </summary>
        string languageSetiing;

        /// <summary>
        /// Read once in the constructor, so changing the language afterwards does not update this
        /// label.
        /// </summary>
        public string LabelNext { get; }

        BasicInfo _basicInfo;
        public BasicInfo BasicInfo
        {
            get { return _basicInfo; }
            set { SetProperty(ref _basicInfo, value); }
        }

        string _occupation;
        public string Occupation
        {
            get { return _occupation; }
            set { SetProperty(ref _occupation, value); }
        }

        string _prefecture;
        public string Prefecture
        {
            get { return _prefecture; }
            set { SetProperty(ref _prefecture, value); }
        }

        ImmigrationInfo _immigrationInfo;
        public ImmigrationInfo ImmigrationInfo
        {
            get { return _immigrationInfo; }
            set { SetProperty(ref _immigrationInfo, value); }
        }

        string _immigrationDate;
        public string ImmigrationDate
        {
            get { return _immigrationDate; }
            set { SetProperty(ref _immigrationDate, value); }
        }

        List<string> _answers;
        /// <summary>
        /// 質問1～7と別送品の回答（はい／いいえ、未回答は空）
        /// </summary>
        public List<string> Answers
        {
            get { return _answers; }
            set { SetProperty(ref _answers, value); }
        }

        UnaccompaniedBaggage _unaccompaniedBaggage;
        public UnaccompaniedBaggage UnaccompaniedBaggage
        {
            get { return _unaccompaniedBaggage; }
            set { SetProperty(ref _unaccompaniedBaggage, value); }
        }

        MainArticle _mainArticle;
        public MainArticle MainArticle
        {
            get { return _mainArticle; }
            set { SetProperty(ref _mainArticle, value); }
        }

        List<OtherArticleItem> _otherArticles;
        public List<OtherArticleItem> OtherArticles
        {
            get { return _otherArticles; }
            set { SetProperty(ref _otherArticles, value); }
        }

        public ICommand NavigationCommand { get; }

        async void NavigateAsync()
        {
            // Uses the same "customsDeclaration" key that OnNavigatingTo reads, so the next page
            // can read it the same way.
            var parameters = new NavigationParameters { { "customsDeclaration", declaration } };
            await navigationService.NavigateAsync(languageSetiing + ".QRCodePage", parameters);
        }

        public ConfirmationPageViewModel(INavigationService navigationService, IMasterService masterService, IStringResourceService stringResourceService)
        {
            this.navigationService = navigationService;
            this.masterService = masterService;
            this.stringResourceService = stringResourceService;
            // Falls back to Japanese when no language has been saved in Application.Properties.
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out object obj))
            {
                languageSetiing = (string)obj;
            }
            else
            {
                languageSetiing = Constants.LanguageType.ja;
            }
            NavigationCommand = new DelegateCommand(NavigateAsync);
            LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelProceed, languageSetiing);
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // The declaration is the only input, and every step below reads through it.
            parameters.TryGetValue("customsDeclaration", out declaration);
            CustomsDeclaration customsDeclaration = declaration.CustomsDeclaration;

            BasicInfo = customsDeclaration.BasicInfo;
            // FirstOrDefault with ?.Name gives null, shown as blank, when no master row has a
            // matching code.
            Occupation = masterService.GetOccupationData(languageSetiing).FirstOrDefault(o => o.Code == BasicInfo.Occupation)?.Name;
            Prefecture = masterService.GetPrefectureData(languageSetiing).FirstOrDefault(p => p.Code == BasicInfo.Prefecture)?.Name;

            ImmigrationInfo = customsDeclaration.ImmigrationInfo;
            string dateFormat = stringResourceService.GetStringResource(Constants.ResourceKey.DateFormat, languageSetiing);
            // With ImmigrationInfo null the date stays null instead of being formatted with the
            // language's format string.
            ImmigrationDate = ImmigrationInfo?.ImmigrationDate.ToString(dateFormat);

            string yes = stringResourceService.GetStringResource(Constants.ResourceKey.AnswerYes, languageSetiing);
            string no = stringResourceService.GetStringResource(Constants.ResourceKey.AnswerNo, languageSetiing);
            // Maps an unanswered question to "", true to the localized yes and false to the
            // localized no.
            Func<bool?, string> answer = a => a == null ? "" : (a.Value ? yes : no);
            var answers = new List<string>();
            // Always adds exactly seven entries: ElementAtOrDefault fills missing questions with
            // "" and ignores any after the seventh. With three questions, entries four to seven
            // are empty strings.
            for (int i = 0; i < 7; i++)
            {
                answers.Add(answer(customsDeclaration.YesNoQuestions.ElementAtOrDefault(i)?.Answer));
            }
            // The unaccompanied-baggage answer goes at index 7, so Answers always has eight
            // entries.
            answers.Add(answer(customsDeclaration.UnaccompaniedBaggage.Answer));
            Answers = answers;
            UnaccompaniedBaggage = customsDeclaration.UnaccompaniedBaggage;
            // 未入力（空）の数量は null とし、画面では単位も付けずに空欄で表示する
            MainArticle main = customsDeclaration.MainArticle;
            // Turns "" into null and keeps any other value, so "" becomes null and "2" stays "2".
            Func<string, string> amount = v => string.IsNullOrEmpty(v) ? null : v;
            // Builds a new object rather than changing the received declaration, whose values are
            // passed on unchanged.
            MainArticle = new MainArticle
            {
                AlcoholieBeverages = amount(main.AlcoholieBeverages),
                TobaccoCigarettes = amount(main.TobaccoCigarettes),
                TobaccoCigars = amount(main.TobaccoCigars),
                TobaccoHeated = amount(main.TobaccoHeated),
                TobaccoOthers = amount(main.TobaccoOthers),
                Perfume = amount(main.Perfume)
            };

            // Each master list is fetched once here, not once per article row.
            List<HSCodeMaster> hsCodes = masterService.GetHSCodeData(languageSetiing);
            List<CounterWordMaster> counterWords = masterService.GetCounterWordData(languageSetiing);
            List<CurrencyUnitMaster> currencyUnits = masterService.GetCurrencyUnitData(languageSetiing);
            // Builds one row per article in the same order. Count joins the amount and the
            // counter-word name with a space, so "3" and a name X give "3 X". A code with no match
            // leaves just "3 ". Price is the MarketValue string as stored.
            OtherArticles = customsDeclaration.OtherArticles
                .Select((a, i) => new OtherArticleItem
                {
                    No = i + 1,
                    Name = hsCodes.FirstOrDefault(h => h.Code == a.Code)?.Name,
                    Count = a.Count + " " + counterWords.FirstOrDefault(c => c.Code == a.CounterWord)?.Name,
                    Price = a.MarketValue,
                    CurrencyUnit = currencyUnits.FirstOrDefault(c => c.Code == a.CurrencyUnitCode)?.Name
                }).ToList();
        }
    }
}
