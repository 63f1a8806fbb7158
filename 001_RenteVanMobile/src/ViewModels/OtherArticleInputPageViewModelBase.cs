/*
 * Base view model for entering one numbered other article of a customs declaration: its code,
 * count, counter word, market value and currency. OnNavigatingTo takes the declaration from the
 * parameters or the declaration service, then picks or appends the article at OtherArticleNo. It
 * replays stored values through the property setters, which write into both the article and the
 * declaration's per-article key arrays. After OnNavigatedTo, changes to the four input properties
 * call ValidateItem, which derived classes override. The Check methods read a decision table
 * fetched for the declaration.
 */
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using RenteVan.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    public class OtherArticleInputPageViewModelBase : BindableBase, INavigatingAware, INavigatedAware, IDestructible
    {
        /// <summary>
        /// Declaration being edited; its HSKeys, CounterWordKeys and CurrencyKeys arrays are
        /// indexed by OtherArticleNo - 1, so article 1 uses slot 0.
        /// </summary>
        protected DeclarationInfo declaration;
        /// <summary>
        /// Article entry shown on the page; the setters write Code, Count, CounterWord, MarketValue
        /// and CurrencyUnitCode straight into it, and OnNavigatingTo takes it from the
        /// OtherArticles list or appends a new one.
        /// </summary>
        protected OtherArticle otherArticle;
        /// <summary>
        /// Language code read in the constructor, "ja" when none is stored; it prefixes page names
        /// and selects master data and string resources.
        /// </summary>
        protected string languageSetiing;

        /// <summary>  
        /// 画面初期化が完了しているかを使用するフラグ 
        /// </summary>
        protected bool isInitialized = false;

        /// <summary>  
        /// 画面表示が完了しているかを示すフラグ 
        /// </summary>
        protected bool appeared = false;

        public AsyncReactiveCommand<string> HelpCommand { get; } = new AsyncReactiveCommand<string>();

        /// <summary>
        /// Holds subscriptions added with AddTo, released together in Destroy.
        /// </summary>
        protected CompositeDisposable disposables = new CompositeDisposable();

        /// <summary>
        /// Rules for which fields may be empty or zero, fetched in OnNavigatingTo; the Check
        /// methods dereference it, so they need a prior navigation.
        /// </summary>
        private OtherArticleDecisionTable decisionTable;

        /// <summary>
        /// Currency key of the previous article (slot OtherArticleNo - 2), set only when
        /// OtherArticleNo &gt; 1, so it stays 0 for the first article.
        /// </summary>
        private int defaultCurrency;

        private bool _isEnableEdit;
        /// <summary>
        /// HSコード、申告価格の有効状態を示す
        /// </summary>
        public bool IsEnableEdit
        {
            get { return _isEnableEdit; }
            set { SetProperty(ref _isEnableEdit, value); }
        }

        private HSCodeMaster _selectedHSCode = null;
        /// <summary>  
        /// 選択中のHSコード 
        /// </summary>
        public HSCodeMaster SelectedHSCode
        {
            get { return _selectedHSCode; }
            set
            {
                SetProperty(ref _selectedHSCode, value);
                // A null value, such as a failed picker lookup, only clears the backing field and
                // leaves the article and key arrays untouched.
                if (value != null)
                {
                    otherArticle.Code = value.Code;
                    declaration.HSKeys[OtherArticleNo - 1] = value.Key;
                    // Key 1 clears count and market value, forces counter word key 1, resets the
                    // currency key to 0 with the pale prompt text, and disables editing; any other
                    // key enables editing.
                    if (value.Key == 1)
                    {
                        Count = string.Empty;
                        var counterWord = CounterWords.FirstOrDefault(c => c.Key == 1);
                        SelectedCounterWord = counterWord;
                        declaration.CounterWordKeys[OtherArticleNo - 1] = counterWord.Key;
                        MarketValue = string.Empty;
                        declaration.CurrencyKeys[OtherArticleNo - 1] = 0;
                        otherArticle.CurrencyUnitCode = string.Empty;
                        SelectedCurrency = stringResourceService.
                            GetStringResource(Constants.ResourceKey.CurrencySelect, languageSetiing);
                        SelectedCurrencyTextColor =
                            (Color)Application.Current.Resources["PaleTextColor"];
                        // With currency key 0 this finds a unit only if CurrencyUnits holds key 0;
                        // otherwise the prompt text and pale color just set remain.
                        SetSelectedCurrency();

                        IsEnableEdit = false;
                    }
                    else
                    {
                        // The default currency is applied only after the page has appeared, so
                        // values replayed in OnNavigatingTo keep their stored currency, and only
                        // when no currency is set yet. Example: article 3 with slot 2 at 0 and
                        // article 2 holding key 5 gets key 5 and that unit's code.
                        if (appeared)
                        {
                            if (declaration.CurrencyKeys[OtherArticleNo - 1] == 0)
                            {
                                declaration.CurrencyKeys[OtherArticleNo - 1] = defaultCurrency;
                                var currency = CurrencyUnits.FirstOrDefault(c => c.Key == defaultCurrency);
                                if (currency != null)
                                {
                                    otherArticle.CurrencyUnitCode = currency.Code;
                                }
                                SetSelectedCurrency();
                            }
                        }
                        IsEnableEdit = true;
                    }
                }
            }
        }

        private CounterWordMaster _selectedCounterWord = null;
        /// <summary>  
        /// 選択中の数量単位 
        /// </summary>
        public CounterWordMaster SelectedCounterWord
        {
            get { return _selectedCounterWord; }
            set
            {
                SetProperty(ref _selectedCounterWord, value);
                if (value != null)
                {
                    otherArticle.CounterWord = value.Code;
                    // The key array mirrors the selection so OnNavigatingTo can restore the picker
                    // on a later visit.
                    declaration.CounterWordKeys[OtherArticleNo - 1] = value.Key;
                }
            }
        }

        private string _count;
        /// <summary>  
        /// 数量テキスト 
        /// </summary>
        public string Count
        {
            get { return _count; }
            set
            {
                // Spaces are stripped first because the display text uses spaces as group
                // separators, so reformatted text re-entering the setter validates as plain
                // digits.
                var tmpValue = value?.Replace(" ", "");

                // Accepted text is stored and reformatted; rejected text keeps the old value,
                // vibrates once initialization is done, and raises PropertyChanged so the bound
                // control shows the stored text again.
                if (tmpValue != null && validationService.ValidateNumeric(tmpValue, Constants.MinNumber.Zero, Constants.MaxLength.ArticleCount))
                {
                    if (tmpValue.Equals(""))
                    {
                        SetProperty(ref _count, tmpValue);
                    }
                    else
                    {
                        var num = uint.Parse(tmpValue);
                        // "#,0" inserts the culture's group separator and regexNum turns every
                        // non-digit into a space, e.g. "1234567" becomes "1,234,567" and then "1
                        // 234 567".
                        var str = regexNum.Replace(num.ToString("#,0"), " ");
                        SetProperty(ref _count, str);
                    }
                    // The article keeps the unformatted digits, not the spaced display text.
                    otherArticle.Count = tmpValue;
                }
                else
                {
                    var dur = System.TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(dur);
                    }
                    RaisePropertyChanged();
                }
            }
        }

        private string _marketValue;
        /// <summary>  
        /// 申告価格テキスト 
        /// </summary>
        public string MarketValue
        {
            get { return _marketValue; }
            set
            {
                var tmpValue = value?.Replace(" ", "");
                // Same flow as Count, but limited by the ArticleMarketValue length and parsed as
                // ulong.
                if (tmpValue != null && validationService.ValidateNumeric(tmpValue, Constants.MinNumber.Zero, Constants.MaxLength.ArticleMarketValue))
                {
                    if (tmpValue.Equals(""))
                    {
                        SetProperty(ref _marketValue, tmpValue);
                    }
                    else
                    {
                        var num = ulong.Parse(tmpValue);
                        var str = regexNum.Replace(num.ToString("#,0"), " ");
                        SetProperty(ref _marketValue, str);
                    }
                    // Stored without spaces, as for Count.
                    otherArticle.MarketValue = tmpValue;
                }
                else
                {
                    var dur = System.TimeSpan.FromMilliseconds(100);
                    if (isInitialized)
                    {
                        Vibration.Vibrate(dur);
                    }
                    RaisePropertyChanged();
                }
            }
        }

        public ICommand ShowCodePickerCommand { get; }

        private void ShowCodePicker(object param)
        {
            if (param is Picker pick)
            {
                pick.Focus();
            }
        }

        public ICommand ShowCounterWordPickerCommand { get; }

        private void ShowCounterWordPicker(object param)
        {
            // Opens only while IsEnableEdit is true, which the SelectedHSCode setter sets for any
            // code key other than 1.
            if (!IsEnableEdit) return;

            if (param is Picker pick)
            {
                pick.Focus();
            }
        }


        public AsyncReactiveCommand<string> NavigationCommand { get; }
        protected virtual async Task NavigationAsync(string pageName)
        {
            // Target is the language code, a dot and the page name, e.g. "ja.NextPage"; unlike the
            // two-argument overload this one does not save the declaration.
            await navigationService.NavigateAsync(languageSetiing + "." + pageName);
        }

        private string _labelNext;
        /// <summary>
        /// 次ボタンのラベルを設定
        /// </summary>
        public string LabelNext
        {
            get { return _labelNext; }
            set { SetProperty(ref _labelNext, value); }
        }

        private bool _canCompleteCommandExecute;
        /// <summary>
        /// コマンド実行可不可を示す
        /// </summary>
        public bool CanCompleteCommandExecute
        {
            get { return this._canCompleteCommandExecute; }
            protected set { this.SetProperty(ref this._canCompleteCommandExecute, value); }
        }

        /// <summary>
        /// NavigationCommand is built from this, so it can execute only while the value is true.
        /// </summary>
        public ReactivePropertySlim<bool> CanGoNext { get; } = new ReactivePropertySlim<bool>();

        public ICommand ValidateItemCommand { get; }
        /// <summary>
        /// Empty here for derived classes to override; it runs during navigation, from
        /// ValidateItemCommand and when any of the four input properties changes.
        /// </summary>
        protected virtual void ValidateItem()
        {
        }

        /// <summary>  
        /// キャンセル可否を判定する処理 
        /// </summary>
        protected bool CanCancel()
        {
            // True only when no code has been entered and the article is not the first.
            return (string.IsNullOrWhiteSpace(otherArticle.Code)) && this.OtherArticleNo != 1;
        }

        /// <summary>  
        /// 次の品物へ遷移可否を判定する処理 
        /// </summary>
        protected bool CanNext()
        {
            // True when a later entry exists, e.g. article 2 with three entries gives true and
            // article 3 gives false.
            return OtherArticleNo < declaration.CustomsDeclaration.OtherArticles.Count;
        }

        /// <summary>  
        /// HSコード一覧リスト 
        /// </summary>
        public List<HSCodeMaster> HSCodes { get; private set; }
        /// <summary>  
        /// 数量単位一覧リスト 
        /// </summary>
        public List<CounterWordMaster> CounterWords { get; private set; }
        /// <summary>  
        /// 通貨単位一覧リスト 
        /// </summary>
        public List<CurrencyUnitMaster> CurrencyUnits { get; private set; }

        private string _selectedCurrency;
        /// <summary>  
        /// 表示する通貨記号の文字列プロパティ
        /// </summary>
        public string SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                SetProperty(ref this._selectedCurrency, value);
            }
        }

        private int _otherArticleNo;
        public int OtherArticleNo
        {
            get { return this._otherArticleNo; }
            set { this.SetProperty(ref _otherArticleNo, value); }
        }

        private Color _selectedCurrencyTextColor;
        public Color SelectedCurrencyTextColor
        {
            get { return _selectedCurrencyTextColor; }
            set { SetProperty(ref _selectedCurrencyTextColor, value); }
        }

        private string _pageTitle;
        /// <summary>  
        /// ページタイトル 
        /// </summary>
        public string PageTitle
        {
            get { return _pageTitle; }
            set { SetProperty(ref _pageTitle, value); }
        }

        protected readonly INavigationService navigationService;
        protected readonly IDeclarationService declarationService;
        protected readonly IMasterService masterService;
        protected readonly IStringResourceService stringResourceService;
        protected readonly IPageDialogService pageDialogService;
        protected readonly IDecisionTableService decisionTableService;
        private readonly IValidationService validationService;

        public ICommand CurrencySelectCommand { get; }
        protected async void CurrencySelectAsync()
        {
            if (!IsEnableEdit)
            {
                return;
            }
            // The selection page gets the current currency key for this article, the article
            // number and the declaration itself.
            var navParam = new NavigationParameters
            {
                {"selectedCurrency", declaration.CurrencyKeys[OtherArticleNo-1] },
                {"otherArticleNo", OtherArticleNo },
                {"customsDeclaration",declaration },
            };

            // Saved before leaving so edits made on this page persist.
            declarationService.UpdateCustomsDeclaration(declaration, true);

            await navigationService.NavigateAsync(languageSetiing + ".MainCurrencySelectionPage", navParam);
        }

        /// <summary>
        /// 他品目が設定されているかを返す
        /// </summary>
        protected bool TryAddArticle()
        {
            // HSコードが無い場合は、エントリの情報をリストに登録しない。
            if (!string.IsNullOrWhiteSpace(otherArticle.Code))
            {
                // Replaces the entry at OtherArticleNo when that position exists; because
                // OnNavigatingTo already appends when the list is short, the append branch runs
                // only if the list has since become shorter.
                if (declaration.CustomsDeclaration.OtherArticles.Count >= OtherArticleNo)
                {
                    declaration.CustomsDeclaration.OtherArticles[OtherArticleNo - 1] = otherArticle;
                }
                else
                {
                    declaration.CustomsDeclaration.OtherArticles.Add(otherArticle);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        protected virtual async Task NavigationAsync(string pageName, NavigationParameters naviParam)
        {
            // Saves the declaration first, unlike the one-argument overload.
            declarationService.UpdateCustomsDeclaration(declaration, true);

            await navigationService.NavigateAsync(languageSetiing + "." + pageName, naviParam);
        }

        /// <summary>
        /// Matches each single non-digit character; Replace turns every one of them into a space.
        /// </summary>
        private readonly Regex regexNum = new Regex("[^0-9]");
        public virtual void OnNavigatingTo(NavigationParameters parameters)
        {
            // Reset so setters replayed below skip the default-currency step until OnNavigatedTo.
            appeared = false;
            // プロパティとして持っている宣言情報がNULLのままだったら取得する。
            if (declaration == null && !parameters.TryGetValue("customsDeclaration", out declaration))
            {
                // A new declaration is created only when none is held and none is passed; on
                // repeat navigation the held one is kept.
                declaration = declarationService.CreateDeclaration();
            }

            // The article number is taken only once; a missing parameter means article 1.
            if (OtherArticleNo == 0)
            {
                if (parameters.TryGetValue("otherArticleNo", out int num))
                {
                    OtherArticleNo = num;
                }
                else
                {
                    OtherArticleNo = 1;
                }
            }

            if (OtherArticleNo > 1)
            {
                // E.g. article 3 takes its default from CurrencyKeys[1], the currency of article
                // 2.
                defaultCurrency = declaration.CurrencyKeys[OtherArticleNo - 2];
            }

            // Edits the existing entry or appends an empty one; the new entry lands at index
            // OtherArticleNo - 1 only when the list holds exactly OtherArticleNo - 1 entries.
            if (declaration.CustomsDeclaration.OtherArticles.Count >= OtherArticleNo)
            {
                otherArticle = declaration.CustomsDeclaration.OtherArticles[OtherArticleNo - 1];
            }
            else
            {
                otherArticle = new OtherArticle();
                declaration.CustomsDeclaration.OtherArticles.Add(otherArticle);
            }

            // Fetched before ValidateItem runs at the end of this method.
            decisionTable = decisionTableService.GetOtherArticleDecisionTable(
                declaration.CustomsDeclaration);

            // HSコードが入力済であれば、ピッカーにもそのコードを表示する。
            if (!string.IsNullOrWhiteSpace(otherArticle.Code))
            {
                // Restored through the setter from the stored key, so the key 1 rules and
                // IsEnableEdit are applied again.
                this.SelectedHSCode = this.HSCodes.FirstOrDefault(x =>
                    x.Key == declaration.HSKeys[OtherArticleNo - 1]);
            }
            if (!string.IsNullOrWhiteSpace(otherArticle.Count))
            {
                // Passes through the setter to get display formatting; on the first visit
                // isInitialized is still false, so a rejected value does not vibrate.
                Count = otherArticle.Count;
            }
            // Restored even when nothing is stored; a key with no match yields null, which only
            // clears the selection.
            var xCounterWordMaster = CounterWords.FirstOrDefault(c =>
                        c.Key == declaration.CounterWordKeys[OtherArticleNo - 1]);
            this.SelectedCounterWord = xCounterWordMaster;
            if (!string.IsNullOrWhiteSpace(otherArticle.MarketValue))
            {
                MarketValue = otherArticle.MarketValue;
            }
            SetSelectedCurrency();

            // From here on rejected Count or MarketValue input vibrates.
            isInitialized = true;

            // Localized title followed by the number, e.g. "Title(No.2)".
            PageTitle = string.Format("{0}(No.{1})",
                stringResourceService.GetStringResource(Constants.ResourceKey.OtherArticlePageTitle, languageSetiing), OtherArticleNo);
            ValidateItem();
        }

        public void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(NavigationParameters parameters)
        {
            ValidateItem();
            // The handler is added only here, so replayed values in OnNavigatingTo do not trigger
            // validation through it; Destroy removes it.
            this.PropertyChanged += OnPropertyChanged;
            // From now on a code change may apply the default currency.
            appeared = true;
        }

        protected void SetSelectedCurrency()
        {
            // Looks up this article's currency key; with no match the current text and color stay
            // as they are.
            var xCurrencyUnitMaster = CurrencyUnits.FirstOrDefault(c => c.Key == declaration.CurrencyKeys[OtherArticleNo - 1]);
            if (xCurrencyUnitMaster != null)
            {
                this.SelectedCurrency = xCurrencyUnitMaster.Name;
                SelectedCurrencyTextColor =
                    (Color)Application.Current.Resources["BaseTextColor"];
            }            
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the four input properties trigger validation; other property changes, including
            // any raised by ValidateItem, do not.
            if (e.PropertyName == nameof(SelectedHSCode)
                || e.PropertyName == nameof(Count)
                || e.PropertyName == nameof(SelectedCounterWord)
                || e.PropertyName == nameof(MarketValue))
            {
                this.ValidateItem();
            }
        }

        /// <summary>  
        /// HSコードの入力チェック 
        /// </summary>
        protected bool CheckCode(string code)
        {
            // When the table allows extension and the main article has any non-zero input, the
            // field passes whatever its own value; Count and MarketValue checks start the same
            // way.
            if (this.decisionTable.ExtendAllowed && CheckMainArticleInputs())
            {
                return true;
            }

            // Otherwise an empty code fails only when the table forbids empty codes.
            if (!this.decisionTable.CodeNullAllowed && string.IsNullOrEmpty(code))
            {
                return false;
            }

            return true;
        }

        /// <summary>  
        /// 数量の入力チェック 
        /// </summary>
        protected bool CheckCount(string count)
        {
            if (this.decisionTable.ExtendAllowed && CheckMainArticleInputs())
            {
                return true;
            }

            if (!this.decisionTable.CountNullAllowed && string.IsNullOrEmpty(count))
            {
                return false;
            }
            // Zero is recognized only as the exact text "0".
            if(!this.decisionTable.CountZeroAllowed && count != null && count.Equals("0"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 申告価格の入力チェック 
        /// </summary>
        protected bool CheckMarketValue(string marketValue)
        {
            if (this.decisionTable.ExtendAllowed && CheckMainArticleInputs())
            {
                return true;
            }

            if (!this.decisionTable.MarketValueNullAllowed && string.IsNullOrEmpty(marketValue))
            {
                return false;
            }
            // Same null and zero rules as CheckCount, using the market value flags.
            if(!this.decisionTable.MarketValueZeroAllowed && marketValue != null && marketValue.Equals("0"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 他品目の入力内容が妥当かを確認する。
        /// </summary>
        protected bool CheckAllInputValue()
        {
            // Skips the entry at OtherArticleNo - 1, the one on this page; the first failing field
            // in any other entry makes the result false.
            for (int i = 0; i < declaration.CustomsDeclaration.OtherArticles.Count; i++)
            {
                if (i != OtherArticleNo - 1)
                {
                    var otherArticle = declaration.CustomsDeclaration.OtherArticles.ElementAtOrDefault(i);
                    if (!this.CheckCode(otherArticle.Code) || !this.CheckCount(otherArticle.Count) || !this.CheckMarketValue(otherArticle.MarketValue)) 
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>  
        /// 主品目入力の判定を行う 
        /// </summary>
        protected bool CheckMainArticleInputs()
        {
            // True when any alcohol, tobacco or perfume field holds text that is neither empty nor
            // "0".
            MainArticle article = declaration.CustomsDeclaration.MainArticle;

            // 主品目入力の主要項目のいずれかに入力があればtrue
            if (!string.IsNullOrEmpty(article.AlcoholieBeverages) && !article.AlcoholieBeverages.Equals("0")
                || (!string.IsNullOrEmpty(article.TobaccoCigarettes) && !article.TobaccoCigarettes.Equals("0"))
                || (!string.IsNullOrEmpty(article.TobaccoCigars) && !article.TobaccoCigars.Equals("0"))
                || (!string.IsNullOrEmpty(article.TobaccoHeated) && !article.TobaccoHeated.Equals("0"))
                || (!string.IsNullOrEmpty(article.TobaccoOthers) && !article.TobaccoOthers.Equals("0"))
                || (!string.IsNullOrEmpty(article.Perfume) && !article.Perfume.Equals("0"))
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 事前審査情報を除いて1から順番に詰める
        /// </summary>
        protected void RemoveArticle(int articleNo)
        {
            // 切り詰めの上限
            if (articleNo < 1 || articleNo > MAX_ARTICLE_COUNT)
            {
                return;
            }
            // 宣言情報
            if (declaration is null)
            {
                return;
            }
            // 配列の最後の位置
            int end = MAX_ARTICLE_COUNT - 1;

            // Shifts the key slots after articleNo down by one; removing article 3 copies slots
            // 3..7 into 2..6, then slot 7 is zeroed.
            for (int i = articleNo - 1; i < end; i++)
            {
                declaration.HSKeys[i] = declaration.HSKeys[i + 1];
                declaration.CounterWordKeys[i] = declaration.CounterWordKeys[i + 1];
                declaration.CurrencyKeys[i] = declaration.CurrencyKeys[i + 1];
            }

            declaration.HSKeys[end] = 0;
            declaration.CounterWordKeys[end] = 0;
            declaration.CurrencyKeys[end] = 0;
            // The list entry is removed too, keeping list positions aligned with the key slots,
            // and the result is saved.
            declaration.CustomsDeclaration.OtherArticles.RemoveAt(articleNo - 1);
            declarationService.UpdateCustomsDeclaration(declaration, true);
        }

        public void Destroy()
        {
            this.PropertyChanged -= OnPropertyChanged;
            // Disposes the help command subscription.
            this.disposables.Dispose();
        }

        /// <summary>
        /// Size taken for the key arrays; RemoveArticle ignores numbers outside 1..8.
        /// </summary>
        protected static readonly int MAX_ARTICLE_COUNT = 8;

        public OtherArticleInputPageViewModelBase(
            INavigationService navigationService,
            IDeclarationService declarationService,
            IMasterService masterService,
            IPageDialogService pageDialogService,
            IStringResourceService stringResourceService,
            IValidationService validationService,
            IDecisionTableService decisionTableService)
        {
            this.navigationService = navigationService;
            this.declarationService = declarationService;
            this.masterService = masterService;
            this.pageDialogService = pageDialogService;
            this.stringResourceService = stringResourceService;
            this.validationService = validationService;
            this.decisionTableService = decisionTableService;

            // 言語種類取得処理
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var outLng))
            {
                this.languageSetiing = (string)outLng;
            }
            else
            {
                this.languageSetiing = "ja";
            }


            // The handler uses the non-saving NavigationAsync overload unless a derived class
            // overrides it.
            NavigationCommand = CanGoNext.ToAsyncReactiveCommand<string>();
            NavigationCommand.Subscribe(async (pageName) =>
            {
                await NavigationAsync(pageName);
            });

            CurrencySelectCommand = new DelegateCommand(CurrencySelectAsync);
            ValidateItemCommand = new DelegateCommand(ValidateItem);
            ShowCodePickerCommand = new DelegateCommand<object>(ShowCodePicker);
            ShowCounterWordPickerCommand = new DelegateCommand<object>(ShowCounterWordPicker);

            // Opens the help HTML page modally inside a new navigation page; the file path gets
            // the language folder, e.g. "ja/" + filePath.
            HelpCommand.Subscribe(async (filePath) =>
                {
                    var nextPageParameters = new NavigationParameters()
                    {
                        { "filePath", $"{languageSetiing}/{filePath}" },
                        { "pageTitle", stringResourceService.GetStringResource(
                            Constants.ResourceKey.InformationPageTitle, languageSetiing) },
                        { "isClosable", true }
                    };

                    await navigationService.NavigateAsync(
                        $"NavigationPageEx/{languageSetiing}.HtmlPage",
                        nextPageParameters, true, true);
                })
                .AddTo(this.disposables);


            // Master lists load once per instance in the current language; the setters and
            // SetSelectedCurrency search them by key.
            HSCodes = masterService.GetHSCodeData(languageSetiing);
            CurrencyUnits = masterService.GetCurrencyUnitData(languageSetiing);
            CounterWords = masterService.GetCounterWordData(languageSetiing);
            // Starts with the prompt text in the pale color until SetSelectedCurrency finds a
            // unit.
            this.SelectedCurrency = stringResourceService.
                GetStringResource(Constants.ResourceKey.CurrencySelect, languageSetiing);
            this.SelectedCurrencyTextColor =
                (Color)Application.Current.Resources["PaleTextColor"];
            LabelNext = stringResourceService.GetStringResource(
                Constants.ResourceKey.ToolbarLabelNext, languageSetiing);
        }
    }
}
