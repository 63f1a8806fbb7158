/*
 * Lets the user pick one currency for a single "other article" entry of a customs declaration and
 * then rebuilds the whole input navigation stack so the user returns to that article's input page.
 * OnNavigatingTo receives the declaration, the 1-based article number, an optional area and an
 * optional preselected currency key, and fills CurrencyUnits from the master service. ItemSelected
 * keeps a single Selected flag across the list and sets IsSelected, which enables DecisionCommand.
 * DecisionCurrency writes the chosen key and code into the declaration, saves it, and navigates
 * with an absolute URI built from the language-prefixed page names.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    internal class CurrencySelectionPageViewModel : BindableBase, INavigatingAware
    {
        /// <summary>
        /// Bound list of choices. The current choice is the one item whose Selected flag is true,
        /// not a separate field, so every step that reads the selection searches this collection.
        /// </summary>
        public ObservableCollection<CurrencyUnitMaster> CurrencyUnits { get; private set; }

        string _labelNext;

        public string LabelNext
        {
            get { return _labelNext; }
            set { SetProperty(ref _labelNext, value); }
        }

        string _pageTitle;

        public string PageTitle
        {
            get { return _pageTitle; }
            set { SetProperty(ref _pageTitle, value); }
        }

        public ICommand ItemSelectedCommand { get; }

        /// <summary>
        /// Keeps a single selection: it clears whichever item was flagged before, then flags the
        /// tapped one. Tapping the already selected item clears and sets it again, so it stays
        /// selected.
        /// </summary>
        void ItemSelected(CurrencyUnitMaster currencyUnit)
        {
            var selectedItem = CurrencyUnits.FirstOrDefault(c => c.Selected);
            if (selectedItem != null)
            {
                selectedItem.Selected = false;
            }

            currencyUnit.Selected = true;

            LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelDecide, languageSetiing);
            // Setting IsSelected raises the change that DecisionCommand observes, so the decide
            // button becomes executable only after a first choice.
            IsSelected = true;
        }

        public ICommand DecisionCommand { get; }

        bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        /// <summary>
        /// Decision is possible only once something is selected, either by a tap or by the
        /// preselection in OnNavigatingTo.
        /// </summary>
        private bool CanExecDecisionCommand()
        {
            return IsSelected;
        }

        /// <summary>
        /// Commits the selection and navigates. It relies on exactly one flagged item and on
        /// otherArticleNo being the 1-based article number passed in on arrival.
        /// </summary>
        private async void DecisionCurrency()
        {
            var currency = CurrencyUnits.FirstOrDefault(c => c.Selected);

            // The article number is 1-based and the arrays are 0-based: article 3 writes
            // CurrencyKeys[2] and reads OtherArticles element 2.
            this.declaration.CurrencyKeys[otherArticleNo - 1] = currency.Key;

            //対象のcurrencyUnitCodeを設定する
            var otherArticle = this.declaration.CustomsDeclaration.OtherArticles.ElementAtOrDefault(otherArticleNo - 1);
            // The currency code is copied only when the article already exists in OtherArticles;
            // the key slot above is written either way.
            if (otherArticle != null)
            {
                otherArticle.CurrencyUnitCode = currency.Code;
            }

            //保存する
            declarationService.UpdateCustomsDeclaration(this.declaration, save: true);

            // 遷移先で使用するデータ
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("customsDeclaration", this.declaration);

            //新しいバックスタックを作成する
            System.Text.StringBuilder sb = new System.Text.StringBuilder("/NavigationPageEx");
            // The leading slash makes this an absolute Prism navigation, so the stack is replaced
            // by this fixed chain rather than pushed onto the current one, and Back walks the
            // input pages in order.
            sb.Append("/" + languageSetiing + "." + Constants.PageName.FilerPage);
            sb.Append("/" + languageSetiing + "." + Constants.PageName.BasicInfoPage);
            sb.Append("/" + languageSetiing + "." + Constants.PageName.ImmigrationInfoPage);

            // The question page is pushed seven times, once for each page number from 1 to 7.
            sb.Append("/" + languageSetiing + "." + Constants.PageName.QuestionPage + "?pageNumber=" + 1);
            sb.Append("/" + languageSetiing + "." + Constants.PageName.QuestionPage + "?pageNumber=" + 2);
            sb.Append("/" + languageSetiing + "." + Constants.PageName.QuestionPage + "?pageNumber=" + 3);
            sb.Append("/" + languageSetiing + "." + Constants.PageName.QuestionPage + "?pageNumber=" + 4);
            sb.Append("/" + languageSetiing + "." + Constants.PageName.QuestionPage + "?pageNumber=" + 5);
            sb.Append("/" + languageSetiing + "." + Constants.PageName.QuestionPage + "?pageNumber=" + 6);
            sb.Append("/" + languageSetiing + "." + Constants.PageName.QuestionPage + "?pageNumber=" + 7);

            sb.Append("/" + languageSetiing + "." + Constants.PageName.UnaccompaniedBaggagePage);

            // The main-articles page joins the chain only when the decision table for this
            // declaration enables it, so the chain matches the pages the user actually filled in.
            if (decisionTableService.GetPageTransitionDecisionTable(this.declaration.CustomsDeclaration).EnableMainArticlePage)
            {
                sb.Append("/" + languageSetiing + "." + Constants.PageName.MainArticlesPage);
            }

            // One input page per article up to the current one: with otherArticleNo 2 the chain
            // ends with article 1 then article 2, so the user lands on article 2.
            for (int i = 1; i <= otherArticleNo; i++)
            {
                sb.Append($"/{languageSetiing}.{Constants.PageName.OtherArticleInputPage}?{Constants.Parameter.OtherArticleNo}={i}");
            }

            string pageName = sb.ToString();

            await navigationService.NavigateAsync(pageName, navigationParameters);
        }

        readonly INavigationService navigationService;
        readonly IDeclarationService declarationService;
        readonly IStringResourceService stringResourceService;
        readonly IMasterService masterService;
        readonly IDecisionTableService decisionTableService;
        private DeclarationInfo declaration;   //申請書のデータ
        /// <summary>
        /// 1-based number of the article whose currency is being chosen, taken from the navigation
        /// parameters.
        /// </summary>
        private int otherArticleNo;
        private string languageSetiing;

        public CurrencySelectionPageViewModel(INavigationService navigationService, IDeclarationService declarationService, IMasterService masterService, IStringResourceService stringResourceService, IDecisionTableService decisionTableService)
        {
            this.navigationService = navigationService;
            this.masterService = masterService;
            this.stringResourceService = stringResourceService;
            this.declarationService = declarationService;
            this.decisionTableService = decisionTableService;

            // The language stored in the application properties drives both resource lookup and
            // the page-name prefix; Japanese is used when none is stored.
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var value))
            {
                this.languageSetiing = (string)value;
            }
            else
            {
                this.languageSetiing = Constants.LanguageKind.Japanese;
            }

            ItemSelectedCommand = new DelegateCommand<CurrencyUnitMaster>(ItemSelected);
            // ObservesCanExecute re-evaluates CanExecDecisionCommand whenever IsSelected changes,
            // so no manual CanExecute raising is needed.
            DecisionCommand = new DelegateCommand(this.DecisionCurrency, CanExecDecisionCommand)
                .ObservesCanExecute(() => IsSelected);

            CurrencyUnits = new ObservableCollection<CurrencyUnitMaster>();
            PageTitle = string.Empty;
            LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelDecide, languageSetiing);
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {

            parameters.TryGetValue<DeclarationInfo>("customsDeclaration", out this.declaration);
            parameters.TryGetValue<int>("otherArticleNo", out this.otherArticleNo);

            if (parameters.TryGetValue<string>("area", out var area))
            {
                // Keeps currencies whose Area matches the given area or is empty, and drops any
                // marked primary.
                var items = masterService.GetCurrencyUnitData(languageSetiing).Where(c => c.Area == area || string.IsNullOrEmpty(c.Area)).Where(c => !c.IsPrimary);
                foreach (var item in items)
                {
                    CurrencyUnits.Add(item);
                }

                // The area string itself becomes the page title.
                PageTitle = area;
            }

            // Flags are cleared before preselecting, so a Selected value left over on a master
            // item does not show up as a second choice.
            foreach (var item in CurrencyUnits)
            {
                item.Selected = false;
            }

            // A preselected key that is found marks that item and enables the decide button; a key
            // matching no listed currency leaves nothing selected and blanks the toolbar label.
            if (parameters.TryGetValue<int>("selectedCurrency", out var selectedCurrency))
            {
                var selectedItem = CurrencyUnits.FirstOrDefault(c => c.Key == selectedCurrency);
                if (selectedItem != null)
                {
                    selectedItem.Selected = true;
                    LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelDecide, languageSetiing);
                    IsSelected = true;
                }
                else
                {
                    LabelNext = string.Empty;
                }
            }

        }
    }
}
