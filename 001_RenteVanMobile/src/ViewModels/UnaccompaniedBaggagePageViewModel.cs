/*
 * Backs the page that asks whether the traveller has unaccompanied baggage and, if so, how many
 * pieces. On the first navigation it takes the declaration from the navigation parameters or
 * creates one. It copies the stored answer and count into SelectedAnswer and
 * UnaccompaniedBaggageCount, then subscribes to SelectedAnswer. Each change of answer or count is
 * written into the declaration and CanGoNext is recomputed through UpdateUI. Choosing No, or Yes
 * once a count is present, moves on at once. NavigationAsync saves the declaration through the
 * declaration service and chooses the next page from the page-transition decision table.
 */
using RenteVan.Models;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System;
using System.IO;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    public class UnaccompaniedBaggagePageViewModel : BindableBase, INavigatingAware, INavigatedAware, IDestructible
    {
        /// <summary>
        /// Holds the help command and SelectedAnswer subscriptions, which Destroy disposes.
        /// </summary>
        private CompositeDisposable disposables = new CompositeDisposable();
        /// <summary>
        /// Set once on the first navigation and passed on by reference in the navigation
        /// parameters, so edits made here are what the following pages receive.
        /// </summary>
        private DeclarationInfo declaration;

        /// <summary>
        /// Null until the user picks Yes or No. The subscription made in OnNavigatingTo copies
        /// every value into the declaration.
        /// </summary>
        public ReactivePropertySlim<bool?> SelectedAnswer { get; } = new ReactivePropertySlim<bool?>();

        private string _labelYes;
        public string LabelYes
        {
            get { return _labelYes; }
            set { SetProperty(ref _labelYes, value); }
        }

        private string _labelNo;
        public string LabelNo
        {
            get { return _labelNo; }
            set { SetProperty(ref _labelNo, value); }
        }

        private string _unaccompaniedBaggageCount;
        public string UnaccompaniedBaggageCount
        {
            get { return _unaccompaniedBaggageCount; }
            set
            {
                // Spaces, which the display uses as digit-group separators, are stripped before
                // validation. Example: input "1 234" becomes "1234". That value is stored in the
                // declaration and shown again as "1 234", because the "#,0" format's group
                // separator becomes a space through regexNum.
                var val = value?.Replace(" ", "");
                // Null or rejected input leaves the stored value unchanged. After setup the device
                // vibrates, and PropertyChanged is raised so the entry shows the previous text
                // again.
                if (val != null && validationService.ValidateNumeric(val, Constants.MinNumber.Zero, Constants.MaxLength.UnaccompaniedBaggageCount))
                {
                    if (val.Equals(""))
                    {
                        SetProperty(ref _unaccompaniedBaggageCount, val);
                    }
                    else
                    {
                        // Parsing as an unsigned number drops leading zeros. Example: "007" is
                        // displayed as "7" while the declaration keeps "007".
                        var n = uint.Parse(val);
                        var valEdited = regexNum.Replace(n.ToString("#,0"), " ");
                        SetProperty(ref _unaccompaniedBaggageCount, valEdited);
                    }
                    // The declaration always receives the digits without spaces, never the
                    // formatted display text.
                    declaration.CustomsDeclaration.UnaccompaniedBaggage.Count = val;
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    RaisePropertyChanged(nameof(UnaccompaniedBaggageCount));
                }
                // Runs for accepted and rejected input alike, so CanGoNext follows the current
                // count after every edit.
                UpdateUI();
            }
        }

        public AsyncReactiveCommand<string> HelpCommand { get; } = new AsyncReactiveCommand<string>();

        private readonly INavigationService navigationService;
        private readonly IDeclarationService declarationService;
        private readonly IStringResourceService stringResourceService;
        private readonly IPageDialogService pageDialogService;
        private readonly IValidationService validationService;
        private readonly IDecisionTableService decisionTableService;
        private readonly IBaseUrl baseUrlService;

        private WebViewSource _webSource;

        public WebViewSource WebSource
        {
            get { return _webSource; }
            set { SetProperty(ref _webSource, value); }
        }
        string languageSetiing;


        private bool isInitialized = false;

        /// <summary>
        /// Matches any non-digit and is used to turn whatever group separator the current culture
        /// produces into a space.
        /// </summary>
        readonly Regex regexNum = new Regex(@"[^0-9]");
        string _labelNext;
        public string LabelNext
        {
            get { return _labelNext; }
            set { SetProperty(ref _labelNext, value); }
        }

        /// <summary>
        /// Starts false and is written only by UpdateUI; it decides whether NavigationCommand can
        /// execute.
        /// </summary>
        public ReactivePropertySlim<bool> CanGoNext { get; } = new ReactivePropertySlim<bool>(false);

        public AsyncReactiveCommand<string> NavigationCommand { get; }


        public UnaccompaniedBaggagePageViewModel(INavigationService navigationService,
            IValidationService validationService,
            IDeclarationService declarationService,
            IPageDialogService pageDialogService,
            IStringResourceService stringResourceService,
            IDecisionTableService decisionTableService,
            IBaseUrl baseUrl)
        {
            this.navigationService = navigationService;
            this.validationService = validationService;
            this.declarationService = declarationService;
            this.pageDialogService = pageDialogService;
            this.stringResourceService = stringResourceService;
            this.decisionTableService = decisionTableService;
            baseUrlService = baseUrl;

            // Read once at construction, defaulting to "ja" when no language is stored. The value
            // prefixes page names, help paths and string resource lookups.
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out object languageInProperties))
            {
                languageSetiing = (string)languageInProperties;
            }
            else
            {
                languageSetiing = "ja";
            }

            // The command can execute only while CanGoNext is true, so Next stays disabled until
            // UpdateUI allows it.
            NavigationCommand = CanGoNext.ToAsyncReactiveCommand<string>();
            NavigationCommand.Subscribe(async pageName =>
           {
               await NavigationAsync(pageName);
           });

            // HelpCommandイベント登録
            HelpCommand.Subscribe(DisplayHelp).AddTo(disposables);

            LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelNext, languageSetiing);
            LabelYes = stringResourceService.GetStringResource(Constants.ResourceKey.AnswerYes, languageSetiing);
            LabelNo = stringResourceService.GetStringResource(Constants.ResourceKey.AnswerNo, languageSetiing);
        }


        /// <summary>
        /// A No answer clears the count first, so a count left over from an earlier Yes is not
        /// saved. The declaration is stored before the decision table is consulted. The next page
        /// is main articles if enabled, otherwise other articles, otherwise confirmation; when no
        /// table row matches, the default leads to main articles.
        /// </summary>
        private async Task NavigationAsync(string pageName)
        {
            if (declaration.CustomsDeclaration.UnaccompaniedBaggage.Answer == false)
            {
                declaration.CustomsDeclaration.UnaccompaniedBaggage.Count = string.Empty;
                // Going through the property setter also empties the displayed text and reruns
                // UpdateUI.
                UnaccompaniedBaggageCount = string.Empty;
            }
            var parameters = new NavigationParameters
            {
                { "customsDeclaration", declaration }
            };

            declarationService.UpdateCustomsDeclaration(declaration, true);

            var decisionTable = decisionTableService.GetPageTransitionDecisionTable(declaration.CustomsDeclaration);
            if (decisionTable.EnableMainArticlePage)
            {
                await this.navigationService.NavigateAsync(languageSetiing + ".MainArticlesPage", parameters);
            }
            else if (decisionTable.EnableOtherArticlePage)
            {
                await this.navigationService.NavigateAsync(languageSetiing + ".OtherArticleInputPage", parameters);
            }
            else
            {
                await this.navigationService.NavigateAsync(languageSetiing + ".ConfirmationPage", parameters);
            }
        }

        /// <summary>
        /// Opens the given help file from the language's folder as a closable modal page titled
        /// with the localized information title.
        /// </summary>
        async Task DisplayHelp(string filePath)
        {
            var param = new NavigationParameters
            {
                { "filePath", languageSetiing + "/" + filePath },
                { "pageTitle",  stringResourceService.GetStringResource(Constants.ResourceKey.InformationPageTitle, languageSetiing) },
                { "isClosable",  true }
            };
            await navigationService.NavigateAsync($"NavigationPageEx/{languageSetiing}.HtmlPage", param, useModalNavigation: true, animated: true);
        }

        /// <summary>
        /// Next is enabled for a No answer, or for Yes with a non-empty displayed count. An
        /// unanswered question, or Yes without a count, clears the label and disables the command.
        /// </summary>
        private void UpdateUI()
        {
            // Without a baggage part nothing is updated, and CanGoNext keeps its previous value.
            if (declaration.CustomsDeclaration.UnaccompaniedBaggage is null)
            {
                return;
            }

            var ans = declaration.CustomsDeclaration.UnaccompaniedBaggage.Answer;
            if (ans == false || (ans == true && !string.IsNullOrEmpty(UnaccompaniedBaggageCount)))
            {
                LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelNext, languageSetiing);
                CanGoNext.Value = true;
            }
            else
            {
                LabelNext = "";
                CanGoNext.Value = false;
            }
        }

        /// <summary>
        /// Returns false as soon as a value breaks the rows matched by the current answers. With
        /// NullAllowed off, all six main article fields must be filled. With ZeroAllowed off, none
        /// may be exactly "0". Each other article is then checked against the code, count and
        /// market value flags. Example: ZeroAllowed false with Perfume "0" returns false, while
        /// Perfume "00" passes, since only the exact text "0" counts as zero.
        /// </summary>
        private bool CheckArticleValue(CustomsDeclaration customsDeclaration)
        {
            if (customsDeclaration.MainArticle != null)
            {
                var mainArticleDecisionTable = decisionTableService.GetMainArticleDecisionTable(customsDeclaration);

                if (!mainArticleDecisionTable.NullAllowed)
                {
                    if (string.IsNullOrEmpty(customsDeclaration.MainArticle.AlcoholieBeverages)
                        || string.IsNullOrEmpty(customsDeclaration.MainArticle.TobaccoCigarettes)
                        || string.IsNullOrEmpty(customsDeclaration.MainArticle.TobaccoCigars)
                        || string.IsNullOrEmpty(customsDeclaration.MainArticle.TobaccoHeated)
                        || string.IsNullOrEmpty(customsDeclaration.MainArticle.TobaccoOthers)
                        || string.IsNullOrEmpty(customsDeclaration.MainArticle.Perfume))
                    {
                        return false;
                    }
                }

                if (!mainArticleDecisionTable.ZeroAllowed)
                {
                    if ((customsDeclaration.MainArticle.AlcoholieBeverages != null && customsDeclaration.MainArticle.AlcoholieBeverages.Equals("0"))
                    || (customsDeclaration.MainArticle.TobaccoCigarettes != null && customsDeclaration.MainArticle.TobaccoCigarettes.Equals("0"))
                    || (customsDeclaration.MainArticle.TobaccoCigars != null && customsDeclaration.MainArticle.TobaccoCigars.Equals("0"))
                    || (customsDeclaration.MainArticle.TobaccoHeated != null && customsDeclaration.MainArticle.TobaccoHeated.Equals("0"))
                    || (customsDeclaration.MainArticle.TobaccoOthers != null && customsDeclaration.MainArticle.TobaccoOthers.Equals("0"))
                    || (customsDeclaration.MainArticle.Perfume != null && customsDeclaration.MainArticle.Perfume.Equals("0")))
                    {
                        return false;
                    }
                }
            }


            // Other articles are checked whether or not a main article part is present.
            var otherArticleDecisionTable = decisionTableService.GetOtherArticleDecisionTable(customsDeclaration);
            foreach (OtherArticle article in customsDeclaration.OtherArticles)
            {
                if ((!otherArticleDecisionTable.CodeNullAllowed && string.IsNullOrEmpty(article.Code))
                    || (!otherArticleDecisionTable.CountNullAllowed && string.IsNullOrEmpty(article.Count))
                    || (!otherArticleDecisionTable.CountZeroAllowed && article.Count == "0")
                    || (!otherArticleDecisionTable.MarketValueNullAllowed && string.IsNullOrEmpty(article.MarketValue))
                    || (!otherArticleDecisionTable.MarketValueZeroAllowed && article.MarketValue == "0")
                    )
                {
                    return false;
                }
            }

            return true;
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// The declaration is taken only on the first call; later navigations keep the instance
        /// already held, even if their parameters carry another one.
        /// </summary>
        public void OnNavigatingTo(NavigationParameters parameters)
        {
            if (declaration == null)
            {
                if (!parameters.TryGetValue("customsDeclaration", out declaration))
                {
                    // なければ新規作成
                    declaration = declarationService.CreateDeclaration();
                }
            }

            // Coming back (from the help page) keeps what the first entry set up; a second subscription
            // would move on twice.
            if (isInitialized)
            {
                return;
            }

            // The stored values are copied in while isInitialized is still false, so a stored
            // count the setter rejects does not vibrate. A null stored count fails the setter's
            // check and leaves the field empty without touching the declaration.
            SelectedAnswer.Value = declaration.CustomsDeclaration.UnaccompaniedBaggage.Answer;
            UnaccompaniedBaggageCount = declaration.CustomsDeclaration.UnaccompaniedBaggage.Count;

            // Every answer is written into the declaration, and No clears the count. After setup,
            // an answer that completes the page (No, or Yes with a count already entered)
            // navigates immediately without pressing Next.
            SelectedAnswer.Subscribe(async answer =>
            {
                declaration.CustomsDeclaration.UnaccompaniedBaggage.Answer = answer;
                if (answer == false)
                {
                    UnaccompaniedBaggageCount = string.Empty;
                }

                UpdateUI();

                if (isInitialized) // 次へ
                {
                    if (answer == false || (answer == true && !string.IsNullOrEmpty(UnaccompaniedBaggageCount)))
                    {
                        await NavigationAsync("");
                    }
                }
            }).AddTo(disposables);

            // The question's HTML page is loaded from the language folder under the base URL
            // supplied by the platform service.
            string fileName = $"{languageSetiing}/Question8/index.html";
            var htmlSource = new UrlWebViewSource { Url = Path.Combine(baseUrlService.Get(), fileName) };
            WebSource = htmlSource;

            UpdateUI();

            // Set last, so vibration and automatic navigation stay off for everything done during
            // setup, and later calls return early.
            isInitialized = true;
        }

        /// <summary>
        /// Disposes the subscriptions collected in disposables when the page is torn down.
        /// </summary>
        public void Destroy()
        {
            disposables.Dispose();
        }        
    }
}
