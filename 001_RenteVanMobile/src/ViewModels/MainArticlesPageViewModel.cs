/*
 * Takes the counts of the main declarable goods: alcoholic beverages, four kinds of tobacco and
 * perfume. On navigation it receives or creates a declaration and loads two decision tables for
 * it. It then fills the six count properties from the model while vibration is suppressed. Each
 * count setter removes spaces and validates the digits. Accepted input is shown with spaces as
 * thousands separators, the raw digits go into the model, and then UpdateUI runs. UpdateUI asks
 * CheckNull and CheckZero, which are driven by the main-article table, whether the Proceed command
 * may run. Proceeding saves the declaration and sends it to either the other-articles page or the
 * confirmation page, as the page-transition table decides.
 */
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using RenteVan.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Reactive.Bindings;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Services;
using Xamarin.Forms;
using Xamarin.Essentials;
using System;
using System.Text.RegularExpressions;

namespace RenteVan.Mobile.ViewModels
{
    public class MainArticlesPageViewModel : BindableBase, INavigatingAware, INavigatedAware
    {
        #region private members

        private DeclarationInfo declaration;
        private string languageSetiing;

        private readonly INavigationService navigationService;
        private readonly IDeclarationService declarationService;
        private readonly IStringResourceService stringResourceService;
        private readonly IValidationService validationService;
        private readonly IDecisionTableService decisionTableService;
        /// <summary>
        /// Suppresses vibration while OnNavigatingTo copies model values into the count properties.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Rules that let CheckNull and CheckZero accept blank or zero counts. It must be loaded
        /// before any count setter runs, because the setters call UpdateUI.
        /// </summary>
        private MainArticleDecisionTable decisionTable;
        private OtherArticleDecisionTable otherArticleTable;
        #endregion

        #region properties
        private string _alcoholieBeverages;
        public string AlcoholieBeverages
        {
            get { return _alcoholieBeverages; }
            set
            {
                // Spaces are removed first so that text already shown with space separators, such
                // as "1 200", is accepted again as "1200".
                var valToModel = value?.Replace(" ", ""); // スペース削除
                if (valToModel != null && validationService.ValidateNumeric(valToModel, Constants.MinNumber.Zero, Constants.MaxLength.ArticleCount))
                {
                    if (valToModel.Equals(""))
                        SetProperty(ref _alcoholieBeverages, valToModel);
                    else
                    {
                        // Parsing after the numeric check; leading zeros disappear here, e.g.
                        // "007" becomes 7 and is shown as "7".
                        var valInt = uint.Parse(valToModel); // 数値に変換
                        // The grouping separator depends on the culture, but the regex turns any
                        // non-digit into a space. 1234 therefore becomes "1,234" and then "1 234",
                        // and 0 is shown as "0".
                        var valEdited = regexNum.Replace(valInt.ToString("#,0"), " "); // カンマ区切りに変換
                        SetProperty(ref _alcoholieBeverages, valEdited);
                    }

                    //値をモデルに格納する場合は変換前
                    declaration.CustomsDeclaration.MainArticle.AlcoholieBeverages = valToModel;
                    // The view value and the model are updated before the check, so UpdateUI sees
                    // the new count.
                    UpdateUI();
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    // Rejected input keeps the old value, and raising PropertyChanged for this
                    // property makes the bound Entry show that old value again.
                    RaisePropertyChanged();
                }
            }
        }

        private string _tobaccoCigarettes;
        public string TobaccoCigarettes
        {
            get { return _tobaccoCigarettes; }
            set
            {
                var valToModel = value?.Replace(" ", ""); // スペース削除
                if (valToModel != null && validationService.ValidateNumeric(valToModel, Constants.MinNumber.Zero, Constants.MaxLength.ArticleCount))
                {
                    // The five setters below follow the same strip, validate, format and store
                    // steps for their own model field.
                    if (valToModel.Equals(""))
                        SetProperty(ref _tobaccoCigarettes, valToModel);
                    else
                    {
                        var valInt = uint.Parse(valToModel); // 数値に変換
                        var valEdited = regexNum.Replace(valInt.ToString("#,0"), " "); // カンマ区切りに変換
                        SetProperty(ref _tobaccoCigarettes, valEdited);
                    }

                    //値をモデルに格納する場合は変換前
                    declaration.CustomsDeclaration.MainArticle.TobaccoCigarettes = valToModel;
                    UpdateUI();
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    RaisePropertyChanged();
                }
            }
        }

        private string _tobaccoCigars;
        public string TobaccoCigars
        {
            get { return _tobaccoCigars; }
            set
            {
                var valToModel = value?.Replace(" ", ""); // スペース削除
                if (valToModel != null && validationService.ValidateNumeric(valToModel, Constants.MinNumber.Zero, Constants.MaxLength.ArticleCount))
                {
                    if (valToModel.Equals(""))
                        SetProperty(ref _tobaccoCigars, valToModel);
                    else
                    {
                        var valInt = uint.Parse(valToModel); // 数値に変換
                        var valEdited = regexNum.Replace(valInt.ToString("#,0"), " "); // カンマ区切りに変換
                        SetProperty(ref _tobaccoCigars, valEdited);
                    }

                    //値をモデルに格納する場合は変換前
                    declaration.CustomsDeclaration.MainArticle.TobaccoCigars = valToModel;
                    UpdateUI();
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    RaisePropertyChanged();
                }
            }
        }

        private string _tobaccoHeated;
        public string TobaccoHeated
        {
            get { return _tobaccoHeated; }
            set
            {
                var valToModel = value?.Replace(" ", ""); // スペース削除
                if (valToModel != null && validationService.ValidateNumeric(valToModel, Constants.MinNumber.Zero, Constants.MaxLength.ArticleCount))
                {
                    if (valToModel.Equals(""))
                        SetProperty(ref _tobaccoHeated, valToModel);
                    else
                    {
                        var valInt = uint.Parse(valToModel); // 数値に変換
                        var valEdited = regexNum.Replace(valInt.ToString("#,0"), " "); // カンマ区切りに変換
                        SetProperty(ref _tobaccoHeated, valEdited);
                    }

                    //値をモデルに格納する場合は変換前
                    declaration.CustomsDeclaration.MainArticle.TobaccoHeated = valToModel;
                    UpdateUI();
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    RaisePropertyChanged();
                }
            }
        }

        private string _tobaccoOthers;
        public string TobaccoOthers
        {
            get { return _tobaccoOthers; }
            set
            {
                var valToModel = value?.Replace(" ", ""); // スペース削除
                if (valToModel != null && validationService.ValidateNumeric(valToModel, Constants.MinNumber.Zero, Constants.MaxLength.ArticleCount))
                {
                    if (valToModel.Equals(""))
                        SetProperty(ref _tobaccoOthers, valToModel);
                    else
                    {
                        var valInt = uint.Parse(valToModel); // 数値に変換
                        var valEdited = regexNum.Replace(valInt.ToString("#,0"), " "); // カンマ区切りに変換
                        SetProperty(ref _tobaccoOthers, valEdited);
                    }

                    //値をモデルに格納する場合は変換前
                    declaration.CustomsDeclaration.MainArticle.TobaccoOthers = valToModel;
                    UpdateUI();
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    RaisePropertyChanged();
                }
            }
        }

        private string _perfume;
        public string Perfume
        {
            get { return _perfume; }
            set
            {
                var valToModel = value?.Replace(" ", ""); // スペース削除
                if (valToModel != null && validationService.ValidateNumeric(valToModel, Constants.MinNumber.Zero, Constants.MaxLength.ArticleCount))
                {
                    if (valToModel.Equals(""))
                        SetProperty(ref _perfume, valToModel);
                    else
                    {
                        var valInt = uint.Parse(valToModel); // 数値に変換
                        var valEdited = regexNum.Replace(valInt.ToString("#,0"), " "); // カンマ区切りに変換
                        SetProperty(ref _perfume, valEdited);
                    }

                    //値をモデルに格納する場合は変換前
                    declaration.CustomsDeclaration.MainArticle.Perfume = valToModel;
                    UpdateUI();
                }
                else
                {
                    var duration = TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(duration);
                    }
                    RaisePropertyChanged();
                }
            }
        }

        private string _labelNext;
        public string LabelNext
        {
            get { return _labelNext; }
            set { SetProperty(ref _labelNext, value); }
        }

        #endregion properties

        #region NavigationCommand

        /// <summary>
        /// Drives both the command's CanExecute and the Next label through UpdateUI.
        /// </summary>
        public ReactivePropertySlim<bool> CanGoNext { get; } = new ReactivePropertySlim<bool>(false);
        public AsyncReactiveCommand<string> NavigationCommand { get; }

        /// <summary>
        /// Saves the declaration before choosing the target page, so both possible pages receive
        /// the same updated object.
        /// </summary>
        private async Task NavigationAsync(string pageName)
        {
            var navigationParameters = new NavigationParameters
            {
                { "customsDeclaration", declaration },
            };
            declarationService.UpdateCustomsDeclaration(declaration, true);

            // The transition table is computed from the declaration as it stands now, so the
            // counts just entered can change which page follows.
            if (decisionTableService.GetPageTransitionDecisionTable(declaration.CustomsDeclaration).EnableOtherArticlePage == true)
            {
                await navigationService.NavigateAsync($"{languageSetiing}.OtherArticleInputPage", navigationParameters);
            }
            else
            {
                await navigationService.NavigateAsync($"{languageSetiing}.ConfirmationPage", navigationParameters);
            }
        }

        #endregion NavigationCommand

        #region private functions
        /// <summary>
        /// Both checks must pass, and each passes outright when the table's ExtendAllowed flag is
        /// set. For example, with NullAllowed and ZeroAllowed both false, all blank fails
        /// CheckNull, and all "0" passes CheckNull but fails CheckZero.
        /// </summary>
        private void UpdateUI()
        {
            if (CheckNull() && CheckZero())
            {
                LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelProceed, languageSetiing);
                CanGoNext.Value = true;
            }
            else
            {
                LabelNext = "";
                CanGoNext.Value = false;
            }
        }

        /// <summary>
        /// Fails only when blanks are not allowed and all six counts are null or empty; one filled
        /// count is enough to pass.
        /// </summary>
        private bool CheckNull()
        {
            var table = decisionTable;
            if (table.ExtendAllowed == true)
                return true;
            if (table.NullAllowed == false && string.IsNullOrEmpty(AlcoholieBeverages) && string.IsNullOrEmpty(TobaccoCigarettes) && string.IsNullOrEmpty(TobaccoCigars) && string.IsNullOrEmpty(TobaccoHeated) && string.IsNullOrEmpty(TobaccoOthers) && string.IsNullOrEmpty(Perfume))
                return false;
            return true;
        }

        /// <summary>
        /// When zeros are not allowed, passes only if at least one count is non-empty and not "0".
        /// Formatted values such as "1 000" are not equal to "0", so they count as non-zero.
        /// </summary>
        private bool CheckZero()
        {
            var table = decisionTable;
            if (table.ExtendAllowed == true)
                return true;
            if (table.ZeroAllowed == false)
            {
                if ((!string.IsNullOrEmpty(AlcoholieBeverages) && !AlcoholieBeverages.Equals("0")) ||
                    (!string.IsNullOrEmpty(TobaccoCigarettes) && !TobaccoCigarettes.Equals("0")) ||
                    (!string.IsNullOrEmpty(TobaccoCigars) && !TobaccoCigars.Equals("0")) ||
                    (!string.IsNullOrEmpty(TobaccoHeated) && !TobaccoHeated.Equals("0")) ||
                    (!string.IsNullOrEmpty(TobaccoOthers) && !TobaccoOthers.Equals("0")) ||
                    (!string.IsNullOrEmpty(Perfume) && !Perfume.Equals("0")))
                    return true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only when there is at least one other article and each has a count and a market
        /// value that are neither empty nor "0". For example, one article with count "2" and value
        /// "0" gives false.
        /// </summary>
        private bool CheckOtherArticleInputs()
        {
            var otherArticles = declaration.CustomsDeclaration.OtherArticles;
            if (otherArticles == null || otherArticles.Count == 0)
            {
                return false;
            }

            foreach (var otherArticle in otherArticles)
            {
                if (string.IsNullOrEmpty(otherArticle.Count) ||
                    otherArticle.Count == "0" ||
                    string.IsNullOrEmpty(otherArticle.MarketValue) ||
                    otherArticle.MarketValue == "0")
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region commands

        public ICommand EntryCompletedCommand { get; }
        /// <summary>
        /// Focuses the control passed as the parameter, which lets completing one Entry move the
        /// cursor to the next.
        /// </summary>
        private void EntryCompleted(object param)
        {
            if (param is Entry entry)
            {
                entry.Focus();
            }
        }



        #endregion

        #region INavigated
        /// <summary>
        /// Rechecks the Proceed state each time the page is shown, including when the user comes
        /// back to it.
        /// </summary>
        public void OnNavigatedTo(NavigationParameters parameters)
        {
            UpdateUI();
        }
        #endregion

        #region INavigating

        /// <summary>
        /// Unlike the immigration page, this reads the parameter on every navigation, so a passed
        /// declaration always replaces the held one.
        /// </summary>
        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // モデルの生成
            if (parameters.TryGetValue("customsDeclaration", out declaration) == false)
            {
                declaration = declarationService.CreateDeclaration();
            }

            // The setters below write into MainArticle, so it must exist before they run.
            if (declaration.CustomsDeclaration.MainArticle == null)
            {
                declaration.CustomsDeclaration.MainArticle = new MainArticle();
            }

            // Both tables are loaded before the fields are filled, because each setter calls
            // UpdateUI, which reads decisionTable.
            decisionTable = decisionTableService.GetMainArticleDecisionTable(declaration.CustomsDeclaration);
            otherArticleTable = decisionTableService.GetOtherArticleDecisionTable(declaration.CustomsDeclaration);

            isInitialized = false;
            // Routing stored values through the setters reformats them for display. Null or
            // invalid model values are rejected and leave the backing field unchanged.
            AlcoholieBeverages = declaration.CustomsDeclaration.MainArticle.AlcoholieBeverages;
            TobaccoCigarettes = declaration.CustomsDeclaration.MainArticle.TobaccoCigarettes;
            TobaccoCigars = declaration.CustomsDeclaration.MainArticle.TobaccoCigars;
            TobaccoHeated = declaration.CustomsDeclaration.MainArticle.TobaccoHeated;
            TobaccoOthers = declaration.CustomsDeclaration.MainArticle.TobaccoOthers;
            Perfume = declaration.CustomsDeclaration.MainArticle.Perfume;

            isInitialized = true;

            // 入力チェック
            UpdateUI();
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        #endregion

        /// <summary>
        /// Matches any single non-digit, used to replace culture-specific grouping characters with
        /// spaces.
        /// </summary>
        readonly Regex regexNum = new Regex("[^0-9]");

        #region constructor
        public MainArticlesPageViewModel(INavigationService navigationService,
                                         IDeclarationService declarationService,
                                         IStringResourceService stringResourceService,
                                         IValidationService validationService,
                                         IDecisionTableService decisionTableService)
        {
            this.navigationService = navigationService;
            this.declarationService = declarationService;
            this.stringResourceService = stringResourceService;
            this.validationService = validationService;
            this.decisionTableService = decisionTableService;

            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var language))
            {
                languageSetiing = (string)language;
            }
            else
            {
                languageSetiing = "ja";
            }

            // The command is usable only while CanGoNext is true; its argument is passed to
            // NavigationAsync, which then picks the target page itself.
            NavigationCommand = CanGoNext.ToAsyncReactiveCommand<string>();
            NavigationCommand.Subscribe(async pageName => await NavigationAsync(pageName));

            EntryCompletedCommand = new DelegateCommand<object>(EntryCompleted);

            // The Proceed label is shown before validation; OnNavigatingTo then clears or keeps it
            // through UpdateUI.
            LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelProceed, languageSetiing);
        }
        #endregion
    }
}
