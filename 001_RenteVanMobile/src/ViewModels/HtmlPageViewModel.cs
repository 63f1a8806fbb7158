/*
 * Shows a web page built from a relative path, with a title and an optional close button. Prism
 * calls OnNavigatingTo with the parameters filePath, pageTitle, isClosable and nextPage, and the
 * bound properties are set from them. CloseCommand is enabled only while IsClosable is true. When
 * run, it either goes back or goes to the page named by nextPage. The constructor reads the stored
 * UI language once, and that language is used for the close label.
 */
using RenteVan.Mobile.Services;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using System.IO;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    public class HtmlPageViewModel : BindableBase, INavigatingAware
    {
        private readonly IBaseUrl baseUrlService;
        private readonly INavigationService navigationService;
        private readonly IMasterService masterService;
        private readonly IStringResourceService stringResourceService;
        /// <summary>
        /// Language code read from the application properties in the constructor, or "ja" when none
        /// is stored; it selects which localized string the resource service returns.
        /// </summary>
        private string languageSetiing;
        /// <summary>
        /// Target of ClosePage; set from the nextPage parameter on each navigation.
        /// </summary>
        private string nextPage;

        private string _pageTitle;
        public string PageTitle
        {
            get { return _pageTitle; }
            set { SetProperty(ref _pageTitle, value); }
        }

        private WebViewSource _webSource;
        public WebViewSource WebSource
        {
            get { return _webSource; }
            set { SetProperty(ref _webSource, value); }
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            if (parameters.TryGetValue("filePath", out string filePath))
            {
                // The page path is joined onto the base URL from the platform service, so the
                // WebView loads a file placed under that base.
                var urlSource = new UrlWebViewSource { Url = Path.Combine(baseUrlService.Get(), filePath) };
                WebSource = urlSource;
            }

            //画面の遷移元からタイトルが渡ってこなかった（または、空文字が渡ってきた）場合はWebViewにする
            PageTitle = "WebView";
            if (parameters.TryGetValue("pageTitle", out string pageTitle))
            {
                PageTitle = pageTitle;
            }

            //画面を閉じられるかどうかのプロパティ
            IsClosable = false;
            // When the isClosable parameter is absent, IsClosable is false but LabelClose keeps
            // the localized text set in the constructor.
            if (parameters.TryGetValue("isClosable", out bool isClosable))
            {
                IsClosable = isClosable;
                if (isClosable)
                {
                    // The close label is shown only while the command can run; the false branch
                    // blanks it so no inactive label is shown.
                    LabelClose = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelClose, languageSetiing);
                }
                else
                {
                    LabelClose = string.Empty;
                }
            }

            //画面を閉じた際に戻るページを指定する
            parameters.TryGetValue("nextPage", out nextPage);
        }

        private bool _isClosable;
        public bool IsClosable
        {
            get { return _isClosable; }
            set { SetProperty(ref _isClosable, value); }
        }

        private bool CanExecCloseCommand()
        {
            return IsClosable;
        }
        public ICommand CloseCommand { get; }
        /// <summary>
        /// async void because it is the command's delegate, so an exception thrown here is not
        /// returned to any caller. With no nextPage it goes back one step; otherwise nextPage is
        /// used as given as a Prism navigation URI.
        /// </summary>
        private async void ClosePage()
        {
            if (string.IsNullOrEmpty(nextPage))
            {
                await navigationService.GoBackAsync(null, true, true);
            }
            else
            {
                await navigationService.NavigateAsync(nextPage);
            }
        }

        private string _labelClose;
        public string LabelClose
        {
            get { return _labelClose; }
            set { SetProperty(ref _labelClose, value); }
        }

        public HtmlPageViewModel(IBaseUrl baseUrl, INavigationService navigationService, IMasterService masterService, IStringResourceService stringResourceService)
        {
            this.baseUrlService = baseUrl;
            this.navigationService = navigationService;
            this.masterService = masterService;
            this.stringResourceService = stringResourceService;

            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var language))
            {
                languageSetiing = (string)language;
            }
            else
            {
                languageSetiing = "ja";
            }

            // ObservesCanExecute re-evaluates CanExecCloseCommand whenever IsClosable raises
            // PropertyChanged, so the button follows the navigation parameter without a manual
            // RaiseCanExecuteChanged.
            CloseCommand = new DelegateCommand(ClosePage, CanExecCloseCommand)
                                    .ObservesCanExecute(() => IsClosable);

            LabelClose = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelClose, languageSetiing);
        }
    }
}
