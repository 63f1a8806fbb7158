/*
 * Lets the user pick one primary currency unit for a single other-article entry of a customs
 * declaration, then rebuilds the whole entry page stack. The constructor resolves the language,
 * loads the currency master filtered to primary units and wires the commands. OnNavigatingTo then
 * takes or creates the declaration, reads the article number and any currency handed back, resets
 * all marks and builds the list footer. ItemSelected keeps a single marked unit and enables the
 * decide command through IsSelected. DecisionCurrency writes the chosen key and code into the
 * declaration, saves it and navigates along an absolute path ending at the article input pages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using RenteVan.Models;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using Prism.Commands;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;
using System.Text;

namespace RenteVan.Mobile.ViewModels
{
    class MainCurrencySelectionPageViewModel : BindableBase, INavigatingAware
    {
        /// <summary>
        /// Holds only units whose IsPrimary is true; each item's Selected flag is the on-screen
        /// mark, and the code keeps at most one set.
        /// </summary>
        public ObservableCollection<CurrencyUnitMaster> CurrencyUnits { private set; get; }

        /// <summary>
        /// Stays null until the first OnNavigatingTo and is then kept, so a return from the region
        /// page reuses the same declaration object.
        /// </summary>
        DeclarationInfo declaration;
        /// <summary>
        /// One-based position of the article being edited; it indexes CurrencyKeys and
        /// OtherArticles as otherArticleNo - 1, so article 1 uses index 0.
        /// </summary>
        int otherArticleNo;
        readonly INavigationService navigationService;
        readonly IDeclarationService declarationService;
        readonly IMasterService masterService;
        readonly IStringResourceService stringResourceService;
        readonly IDecisionTableService decisionTableService;
        /// <summary>
        /// Language code used both as the prefix of every page name and as the key for string
        /// resources.
        /// </summary>
        string languageSetiing;
        string _labelNext;

        public string LabelNext
        {
            get { return _labelNext; }
            set { SetProperty(ref _labelNext, value); }
        }

        /// <summary>
        /// Built in code on each OnNavigatingTo and bound as the list footer.
        /// </summary>
        object _listViewFooter;
        public object ListViewFooter
        {
            get { return _listViewFooter; }
            set { SetProperty(ref _listViewFooter, value); }
        }

        public ICommand ItemSelectedCommand { get; }

        void ItemSelected(CurrencyUnitMaster currencyUnit)
        {
            // Clearing the previous mark first keeps a single marked unit; on the first pick
            // FirstOrDefault finds none and nothing is cleared.
            CurrencyUnitMaster currency = CurrencyUnits.FirstOrDefault(c => c.Selected);
            if (currency != null)
            {
                currency.Selected = false;
            }
            currencyUnit.Selected = true;
            // Records the unit's Key, which NavigateAsync passes on to the region page.
            selectedCurrency = currencyUnit.Key;
            // Restores the decide label, which OnNavigatingTo blanks when a returned currency is
            // not in the primary list.
            LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelDecide, languageSetiing);
            // Setting this re-evaluates DecisionCommand through ObservesCanExecute.
            IsSelected = true;
        }

        public ICommand NavigationCommand { get; }
        /// <summary>
        /// Opens the region-based currency page; the target page is fixed, and the current pick,
        /// declaration and article number travel with it.
        /// </summary>
        async void NavigateAsync(string pageName)
        {

            var parameters = new NavigationParameters { { "selectedCurrency", selectedCurrency }
                                                      , { "customsDeclaration", declaration }
                                                      ,  { "otherArticleNo", otherArticleNo } };
            await navigationService.NavigateAsync(languageSetiing + ".CurrencyAreaSelectionPage", parameters);
        }

        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// Deciding is allowed only after a unit has been marked.
        /// </summary>
        bool CanExecDecisionCommand()
        {
            return IsSelected;
        }
        /// <summary>
        /// Key of the marked unit; it stays 0 until ItemSelected runs or a value is read from the
        /// navigation parameters.
        /// </summary>
        int selectedCurrency;
        public ICommand DecisionCommand { get; }

        /// <summary>
        /// 通貨単位決定ボタンタップ処理
        /// </summary>
        async void DecisionCurrency()
        {
            // Relies on the mark set by ItemSelected or OnNavigatingTo, the same state that
            // enables this command.
            var currency = CurrencyUnits.FirstOrDefault(c => c.Selected);
            // CurrencyKeys is indexed by article position; for otherArticleNo 3 the key goes into
            // slot 2.
            declaration.CurrencyKeys[otherArticleNo - 1] = currency.Key;
            // ElementAtOrDefault yields null when the article has no entry yet; then only the key
            // in CurrencyKeys is recorded and no currency code is set here.
            OtherArticle otherArticle = declaration.CustomsDeclaration.OtherArticles.ElementAtOrDefault(otherArticleNo - 1);
            if (otherArticle != null)
            {
                otherArticle.CurrencyUnitCode = currency.Code;
            }

            //入力したデータをProperties領域に保存
            declarationService.UpdateCustomsDeclaration(declaration, true);

            // Only the declaration is passed; the article pages get their numbers from the query
            // strings in the path.
            NavigationParameters parameters = new NavigationParameters { { "customsDeclaration", declaration } };

            // The leading slash makes this an absolute Prism navigation that replaces the current
            // stack, so every earlier entry page is pushed again beneath the article pages.
            StringBuilder naviPath = new StringBuilder("/NavigationPageEx");
            naviPath.Append("/" + languageSetiing + ".FilerPage");
            naviPath.Append("/" + languageSetiing + ".BasicInfoPage");
            naviPath.Append("/" + languageSetiing + ".ImmigrationInfoPage");
            naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=1");
            naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=2");
            naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=3");
            naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=4");
            naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=5");
            naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=6");
            naviPath.Append("/" + languageSetiing + ".QuestionPage?pageNumber=7");
            naviPath.Append("/" + languageSetiing + ".UnaccompaniedBaggagePage");

            // MainArticlesPage goes into the stack only when the decision table for this
            // declaration enables it.
            if (decisionTableService.GetPageTransitionDecisionTable(declaration.CustomsDeclaration).EnableMainArticlePage)
            {
                naviPath.Append("/" + languageSetiing + ".MainArticlesPage");
            }

            // Pushes one input page per article up to the current one. For example, otherArticleNo
            // 2 appends otherArticleNo=1 and otherArticleNo=2, which leaves the edited article on
            // top.
            for (int i = 1; i <= otherArticleNo; i++)
            {
                naviPath.Append(string.Format("/{0}.OtherArticleInputPage?otherArticleNo={1}", languageSetiing, i));
            }

            string naviStr = naviPath.ToString();
            await navigationService.NavigateAsync(naviStr, parameters);
        }

        public MainCurrencySelectionPageViewModel(INavigationService navigationService, IDeclarationService declarationService, IMasterService masterService,
                                                  IStringResourceService stringResourceService, IDecisionTableService decisionTableService)
        {
            this.navigationService = navigationService;
            this.masterService = masterService;
            this.stringResourceService = stringResourceService;
            this.declarationService = declarationService;
            this.decisionTableService = decisionTableService;
            // Falls back to ja when the application properties hold no language entry.
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out object obj))
            {
                languageSetiing = (string)obj;
            }
            else
            {
                languageSetiing = Constants.LanguageType.ja;
            }

            List<CurrencyUnitMaster> currencyUnitAllData = masterService.GetCurrencyUnitData(languageSetiing);
            // Only primary units are listed; the footer row leads to CurrencyAreaSelectionPage.
            CurrencyUnits = new ObservableCollection<CurrencyUnitMaster>(from c in currencyUnitAllData
                                                                         where c.IsPrimary
                                                                         select c);
            NavigationCommand = new DelegateCommand<string>(NavigateAsync);
            ItemSelectedCommand = new DelegateCommand<CurrencyUnitMaster>(ItemSelected);
            // ObservesCanExecute raises CanExecuteChanged whenever IsSelected changes, so the
            // decide button follows CanExecDecisionCommand without manual calls.
            DecisionCommand = new DelegateCommand(DecisionCurrency, CanExecDecisionCommand)
                                  .ObservesCanExecute(() => IsSelected);
            // Initial label; OnNavigatingTo may blank it later.
            LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelDecide, languageSetiing);

        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // Only the first visit reads or creates the declaration; later visits keep the object
            // already held.
            if (declaration == null)
            {
                if (!parameters.TryGetValue("customsDeclaration", out declaration))
                {
                    // When no declaration was passed, a new one is created and registered with the
                    // declaration service before it is used.
                    declaration = declarationService.CreateDeclaration();
                    declarationService.AddCustomsDeclaration(declaration, false);
                }
            }

            // Keeps the previous article number when the parameter is absent.
            if (parameters.TryGetValue("otherArticleNo", out int iOtherArticleNo))
            {
                otherArticleNo = iOtherArticleNo;
            }

            // Clears old marks on every visit so a pick made before leaving for the region page
            // does not remain alongside the returned one; decide waits for a new mark.
            foreach (CurrencyUnitMaster currency in CurrencyUnits)                   //フィールド上のの選択済み通貨コードをリセットする
            {
                currency.Selected = false;
            }
            IsSelected = false;

            // Present when coming back from the region page; a key that matches a primary unit is
            // marked again and enables deciding.
            if (parameters.TryGetValue("selectedCurrency", out selectedCurrency))    //引数から通貨コードを取得、フィールド上表示
            {
                CurrencyUnitMaster currency = CurrencyUnits.FirstOrDefault(c => c.Key == selectedCurrency);
                if (currency != null)
                {
                    currency.Selected = true;
                    LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelDecide, languageSetiing);
                    IsSelected = true;
                }
                else
                {
                    // A key outside the primary list leaves nothing marked, IsSelected false and
                    // the label empty.
                    LabelNext = string.Empty;
                }
            }

            // Bound by property name to NavigationCommand, so tapping the row below opens the
            // region page.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "NavigationCommand");
            StackLayout stackLayout = new StackLayout { Spacing = 0 };
            // Section header carrying the other-regions caption.
            stackLayout.Children.Add(new ContentView
            {
                BackgroundColor = (Color)Application.Current.Resources["SecondaryBack"],
                Padding = new Thickness(16, 18, 16, 6),
                Content = new Label
                {
                    Style = (Style)Application.Current.Resources["LabelSection"],
                    Text = stringResourceService.GetStringResource(Constants.ResourceKey.SelectOtherRegions, languageSetiing)
                }
            });

            //// - その他の地域で通貨単位を選択する -
            stackLayout.Children.Add(new StackLayout
            {
                Padding = new Thickness(16, 10, 16, 10),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children =
                {
                    new Label
                    {
                        Style = (Style)Application.Current.Resources["LabelBase"],
                        Text = stringResourceService.GetStringResource(Constants.ResourceKey.SelectCurrencyFromRegions,languageSetiing),
                    },
                    new Image
                    {
                        Source = "icon_indicator.png",
                        HorizontalOptions = LayoutOptions.EndAndExpand,
                        WidthRequest = 10,
                        HeightRequest = 16
                    }
                },
                GestureRecognizers = { tapGestureRecognizer }
            });

            // Thin divider under the tappable row, inset 16 on the left.
            stackLayout.Children.Add(new BoxView
            {
                Color = (Color)Application.Current.Resources["BorderColor"],
                HeightRequest = 0.5,
                Margin = new Thickness(16, 0, 0, 0)
            });

            // Replaced on every visit, so the footer is rebuilt each time the page is navigated
            // to.
            ListViewFooter = stackLayout;

        }

    }
}
