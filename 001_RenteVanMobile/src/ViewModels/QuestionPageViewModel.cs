/*
 * Shows one yes/no question of the declaration per page, together with an HTML body for that
 * question. Pages are numbered 1 to 7 and passed from page to page as "pageNumber". Picking an
 * answer writes it into the matching YesNoQuestion, saves the declaration and moves to the next
 * QuestionPage, or to UnaccompaniedBaggagePage after the last one. CanGoNext, which UpdateUI sets
 * when an answer exists, enables the toolbar NavigationCommand. HelpCommand opens a modal HTML
 * page. The isInitialized flag makes the answer subscription navigate only on choices made after
 * setup.
 */
using Prism.Services;
using Reactive.Bindings;
using System;
using System.Reactive.Disposables;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using RenteVan.Models;
using Reactive.Bindings.Extensions;
using RenteVan.Mobile.Services;
using RenteVan.Mobile.Models;

namespace RenteVan.Mobile.ViewModels
{
    public class QuestionPageViewModel : BindableBase, INavigatingAware, IDestructible
    {
        INavigationService navigationService;
        IDeclarationService declarationService;
        IStringResourceService stringResourceService;
        readonly IBaseUrl baseUrlService;


        /// <summary>
        /// Number of the last question page; reaching it leads to the unaccompanied baggage page.
        /// </summary>
        private static readonly int PAGE_NUMBER_MAX = 7;
        private int _pageNumber;
        public int PageNumber
        {
            get => this._pageNumber;
            set => this.SetProperty(ref this._pageNumber, value);
        }

        private DeclarationInfo declaration;

        public ReactivePropertySlim<bool> CanGoNext { get; } = new ReactivePropertySlim<bool>();
        public ReactivePropertySlim<bool?> SelectedAnswer { get; } = new ReactivePropertySlim<bool?>();
        public AsyncReactiveCommand<string> HelpCommand { get; } = new AsyncReactiveCommand<string>();

        private CompositeDisposable disposables = new CompositeDisposable();


        private string languageSetiing;



        private bool isInitialized;

        private YesNoQuestion _question;
        public YesNoQuestion Question
        {
            get => this._question;
            set => this.SetProperty(ref this._question, value);
        }

        private string _labelYes;
        public string LabelYes
        {
            get => this._labelYes;
            set => this.SetProperty(ref this._labelYes, value);
        }
        private string _labelNo;
        public string LabelNo
        {
            get => this._labelNo;
            set => this.SetProperty(ref this._labelNo, value);
        }
        private Xamarin.Forms.WebViewSource _webSource;
        public Xamarin.Forms.WebViewSource WebSource
        {
            get => this._webSource;
            set => this.SetProperty(ref this._webSource, value);
        }
        public AsyncReactiveCommand NavigationCommand { get; }

        private async Task NavigationAsync()
        {
            var parameters = new NavigationParameters
            {
                { "customsDeclaration", this.declaration }
            };

            string pageName;

            // Decides the next page from the page number. Page 3 leads to QuestionPage with
            // pageNumber 4, and page 7 leads to UnaccompaniedBaggagePage. The navigation is
            // relative, so the new page is pushed onto the current stack.
            if (PAGE_NUMBER_MAX > PageNumber)
            {
                parameters.Add("pageNumber", PageNumber + 1);
                pageName = "QuestionPage";
            }
            else
            {
                pageName = "UnaccompaniedBaggagePage";
            }
            // The answer is saved before each move, so going forward keeps what was chosen.
            this.declarationService.UpdateCustomsDeclaration(declaration, true);

            await this.navigationService.NavigateAsync(this.languageSetiing + "." + pageName, parameters);

        }

        /// <summary>
        /// Prefixes the help file with the language folder, for example "ja/" plus filePath. The
        /// page opens modally inside its own navigation page, can be closed, and has a localized
        /// title.
        /// </summary>
        private async Task DisplayHelp(string filePath)
        {
            var param = new NavigationParameters
            {
                { "filePath", this.languageSetiing + "/" + filePath },
                { "pageTitle", stringResourceService.GetStringResource(Constants.ResourceKey.InformationPageTitle, this.languageSetiing)},
                { "isClosable", true }
            };
            await navigationService.NavigateAsync("NavigationPageEx/" + this.languageSetiing + ".HtmlPage", param, useModalNavigation: true, animated: true);
        }

        /// <summary>
        /// With an answer present, moving on is enabled and the "Next" label is shown. Without one
        /// the command is disabled and the label is blanked. A missing question leaves both
        /// untouched.
        /// </summary>
        void UpdateUI()
        {
            if (this.Question == null)
            {
                return;
            }
            if (this.Question.Answer != null)
            {
                this.CanGoNext.Value = true;
                this.LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelNext, this.languageSetiing);
            } else {
                this.CanGoNext.Value = false;
                this.LabelNext = "";
            }
        }

        private string _labelNext;
        public string LabelNext
        {
            get
            {
                return this._labelNext;
            }
            set
            {
                SetProperty(ref this._labelNext, value);
            }
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // The declaration is taken only on the first entry. When none is passed, the service
            // creates a new one.
            if (this.declaration == null)
            {
                if (!parameters.TryGetValue<DeclarationInfo>("customsDeclaration", out this.declaration))
                {
                    this.declaration = declarationService.CreateDeclaration();
                }
            }

            int paramPageNumber = 0;
            // The page number is fixed on the first entry only, from "pageNumber" or 1 by default,
            // so a return from the help page keeps it.
            if (this.PageNumber == 0)
            {
                if (!parameters.TryGetValue<int>("pageNumber", out paramPageNumber))
                {
                    this.PageNumber = 1;
                }
                else
                {
                    this.PageNumber = paramPageNumber;
                }
            }
            if(this.Question == null)
            {
                // Page numbers are 1-based, so page 1 reads index 0 and page 7 reads index 6. When
                // the list is shorter than the page number, an empty question stands in and
                // nothing is preselected.
                if (this.declaration.CustomsDeclaration.YesNoQuestions.Count >= PageNumber)
                {
                    this.Question = this.declaration.CustomsDeclaration.YesNoQuestions[PageNumber -1];
                    // Seeds the answer before the subscription below exists, so a previously given
                    // answer appears selected.
                    this.SelectedAnswer.Value = this.Question.Answer;
                }
                else
                {
                    this.Question = new RenteVan.Models.YesNoQuestion();
                }
            }

            // Coming back (from the help page) keeps the subscription of the first entry; a second one
            // would move on at once with the current answer.
            if (isInitialized)
            {
                return;
            }

            // ReactivePropertySlim hands its current value to a new subscriber at once. That first
            // call runs while isInitialized is still false, so it only copies the answer and
            // refreshes the UI; later choices also navigate.
            this.SelectedAnswer.Subscribe(async (answer) =>
            {
                this.Question.Answer = answer;
                this.UpdateUI();
                if (isInitialized)
                {
                    await NavigationAsync();
                }
            }).AddTo(this.disposables);

            // Question pages live in per-language numbered folders, for example
            // "ja/Question3/index.html".
            var url = string.Format("{0}/Question{1}/index.html", this.languageSetiing, PageNumber);

            var htmlSource = new Xamarin.Forms.UrlWebViewSource()
            {
                Url = System.IO.Path.Combine(
                    baseUrlService.Get(),
                    url)
            };
            this.WebSource = htmlSource;

            this.UpdateUI();

            // Set last, so only answers chosen after setup trigger navigation and later entries
            // skip the setup above.
            isInitialized = true;
        }

        public void Destroy()
        {
            // Ends the answer and help subscriptions added to the disposables.
            disposables.Dispose();
        }

        public QuestionPageViewModel(INavigationService navigationService, IDeclarationService declarationService, IStringResourceService stringResourceService, IBaseUrl baseUrl)
        {
            this.navigationService = navigationService;
            this.declarationService = declarationService;
            this.stringResourceService = stringResourceService;
            this.baseUrlService = baseUrl;
            if(Xamarin.Forms.Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var locale))
            {
                this.languageSetiing = (string)locale;
            } else {
                this.languageSetiing = "ja";
            }

            // The command can run only while CanGoNext is true; each run saves the declaration and
            // navigates.
            this.NavigationCommand = this.CanGoNext
                .ToAsyncReactiveCommand();
            this.NavigationCommand.Subscribe(async _ => await this.NavigationAsync());

            // HelpCommandイベント登録
            this.HelpCommand.Subscribe(DisplayHelp).AddTo(this.disposables);

            // The "Next" label is filled in here, but UpdateUI blanks it while the question has no
            // answer.
            this.LabelNext = stringResourceService.GetStringResource(Constants.ResourceKey.ToolbarLabelNext, this.languageSetiing);
            this.LabelYes = stringResourceService.GetStringResource(Constants.ResourceKey.AnswerYes, this.languageSetiing);
            this.LabelNo = stringResourceService.GetStringResource(Constants.ResourceKey.AnswerNo, this.languageSetiing);
        }
    }
}
