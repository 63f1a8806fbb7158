/*
 * Lets the user pick the app language from a radio-style list and then applies the choice. The
 * constructor loads the language list, using the currently stored language to localize it, and
 * preselects the entry whose app code matches. ItemSelected keeps exactly one entry selected and
 * enables the decide command through IsSelected. DecisionLanguage saves the chosen code into the
 * application properties and persists them. It then switches the resource culture and resets
 * navigation to the file page for that language.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Prism.Mvvm;
using RenteVan.Mobile.Services;
using Prism.Navigation;
using RenteVan.Mobile.Models;
using Prism.Commands;
using System.Windows.Input;
using static RenteVan.Mobile.Constants;
using System.Globalization;
using RenteVan.Mobile.Resources.Languages;
using System.Linq;

namespace RenteVan.Mobile.ViewModels
{
    public class LanguageSettingPageViewModel : BindableBase
    {
        private readonly IMasterService masterService;
        private readonly IStringResourceService stringResourceService;
        private readonly INavigationService navigationService;
        /// <summary>
        /// Read once in the constructor, so the title and decide label stay in the previous
        /// language until the page is recreated.
        /// </summary>
        private string languageSetiing;


        public ObservableCollection<LanguageMaster> Languages { get; private set; }

        private string _labelDecide;
        public string LabelDecide
        {
            get { return _labelDecide; }
            set { SetProperty(ref _labelDecide, value); }
        }

        private string _pageTitle;
        public string PageTitle
        {
            get { return _pageTitle; }
            set { SetProperty(ref _pageTitle, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        private bool CanExecDecisionCommand()
        {
            return IsSelected;
        }

        public ICommand ItemSelectedCommand { get; }
        /// <summary>
        /// Emulates a radio group: clearing the old selection first means at most one
        /// LanguageMaster has Selected set. Selecting the same item again simply re-selects it.
        /// </summary>
        private void ItemSelected(LanguageMaster language)
        {
            LanguageMaster lang_oldValue = Languages.FirstOrDefault(lang => lang.Selected);
            if (lang_oldValue != null)
            {
                lang_oldValue.Selected = false;
            }

            language.Selected = true;
            LabelDecide = stringResourceService.GetStringResource(ResourceKey.ToolbarLabelDecide, languageSetiing);
            // Turning IsSelected on enables DecisionCommand through ObservesCanExecute; nothing in
            // this class turns it back off.
            IsSelected = true;
        }



        public ICommand DecisionCommand { get; }
        /// <summary>
        /// Writes the stored language code used by the other view models' constructors as their
        /// language setting.
        /// </summary>
        private async void DecisionLanguage()
        {
            //どのラジオボタンに選択されているか
            var language = Languages.FirstOrDefault(lang => lang.Selected);

            //ユーザー設定に保存
            Application.Current.Properties[AppPropertiesKey.Language] = language.GetAppLangCode();
            // Persists the properties so the choice survives an app restart; the in-memory
            // dictionary alone would be lost.
            await Application.Current.SavePropertiesAsync();

            //言語リソースに設定
            Lang.Culture = new CultureInfo(language.GetAppLangCode());

            // The leading slash makes this an absolute Prism URI, which replaces the navigation
            // stack. For code "ja" the URI is "/NavigationPageEx/ja.FilerPage".
            var uri = "/NavigationPageEx/" + language.GetAppLangCode() + ".FilerPage";
            await navigationService.NavigateAsync(uri);
        }

        public LanguageSettingPageViewModel(INavigationService navigationService, IMasterService masterService, IStringResourceService stringResourceService)
        {
            this.navigationService = navigationService;
            this.masterService = masterService;
            this.stringResourceService = stringResourceService;

            if (Application.Current.Properties.TryGetValue(AppPropertiesKey.Language, out var language))
            {
                languageSetiing = (string)language;
            }
            else
            {
                languageSetiing = "ja";
            }

            ItemSelectedCommand = new DelegateCommand<LanguageMaster>(ItemSelected);

            DecisionCommand = new DelegateCommand(DecisionLanguage, CanExecDecisionCommand)
                                        .ObservesCanExecute(() => IsSelected);

            // The list itself is fetched using the current language, so entry names can be shown
            // in that language.
            Languages = new ObservableCollection<LanguageMaster>(masterService.GetLanguageData(languageSetiing));

            PageTitle = stringResourceService.GetStringResource(ResourceKey.LanguageSettingPageTitle, languageSetiing);

            //初期状態では現在の言語を選択状態にしておく
            foreach (var lang in Languages)
            {
                lang.Selected = false;
            }

            // If no entry matches the stored code, nothing is selected, the label stays blank and
            // the decide command stays disabled.
            var firstValue = Languages.FirstOrDefault(lang => lang.GetAppLangCode() == languageSetiing);
            if (firstValue != null)
            {
                firstValue.Selected = true;
                LabelDecide = stringResourceService.GetStringResource(ResourceKey.ToolbarLabelDecide, languageSetiing);
                IsSelected = true;
            }
            else
            {
                LabelDecide = "";
            }
        }
    }
}
