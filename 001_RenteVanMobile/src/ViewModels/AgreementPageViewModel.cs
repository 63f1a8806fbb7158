/*
 * Shows the agreement web page in the user's language, lets the user switch language, and moves on
 * to the filer page once the user agrees. The constructor reads the saved language, defaulting to
 * "ja", loads the language list and marks the matching entry as selected. OnNavigatingTo then
 * points WebSource at "<language>/Agreement/index.html" under the base URL. Choosing another
 * language saves it to the application properties, switches the resource culture and navigates to
 * a fresh agreement page for that language. The agree handler's subscription is kept in a
 * CompositeDisposable that Destroy disposes.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using static RenteVan.Mobile.Constants;
using RenteVan.Mobile.Models;
using RenteVan.Mobile.Services;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    public class AgreementPageViewModel : BindableBase, INavigatingAware, IDestructible
    {
        private readonly INavigationService navigationService;
        private readonly IMasterService masterService;
        private readonly IStringResourceService stringResourceService;
        private readonly IPageDialogService pageDialogService;

        /// <summary>
        /// Holds the AgreeCommand subscription so that Destroy can end it together with the page.
        /// </summary>
        private CompositeDisposable _disposables = new CompositeDisposable();
        /// <summary>
        /// Language code taken from the application properties; it prefixes the page routes and
        /// begins the web content path.
        /// </summary>
        private string languageSetiing;
        private readonly IBaseUrl baseUrlService;
        
        #region AgreeCommand

        public ICommand NavigationCommand { get; }
        /// <summary>
        /// Created together with the view model; its handler is attached in the constructor.
        /// </summary>
        public AsyncReactiveCommand AgreeCommand { get; } = new AsyncReactiveCommand();
        #endregion

        #region WebSource

        private WebViewSource _webSource;

        public WebViewSource WebSource
        {
            get => _webSource;
            set => SetProperty(ref _webSource, value);
        }
        #endregion

        #region ILanguageMasterCollection

        public ObservableCollection<LanguageMaster> Languages
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Returns the first entry flagged Selected; when no entry is flagged it falls back to the
        /// first one, which needs at least one language in the list.
        /// </summary>
        public LanguageMaster SelectedLanguage
        {
            get
            {
                foreach( var lang in Languages )
                {
                    if( lang.Selected )
                    {
                        return lang;
                    }
                }

                return Languages[ 0 ];
            }
            // Assigning does not store the value; SelectLanguage saves the choice, and the
            // Selected flags are updated there through SetCurrentLanguageString.
            set => SelectLanguage( value );
        }
        #endregion

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            // Example: with language "en" the web view loads the base URL combined with
            // "en/Agreement/index.html".
            string contentUrl = languageSetiing + @"/Agreement/index.html";
            UrlWebViewSource source = new UrlWebViewSource
            {
                Url = Path.Combine(baseUrlService.Get(), contentUrl)
            };
            WebSource = source;
        }

        public void Destroy()
        {
            // Ends the agree subscription so that the command no longer navigates once the page is
            // gone.
            _disposables.Dispose();
        }

        public AgreementPageViewModel(INavigationService navigationService,
            IMasterService masterService,
            IStringResourceService stringResourceService, IPageDialogService pageDialogService, IBaseUrl baseUrl)
        {
            this.navigationService = navigationService;
            this.masterService = masterService;
            this.stringResourceService = stringResourceService;
            this.pageDialogService = pageDialogService;
            baseUrlService = baseUrl;
            // Order matters: ReloadLanguages needs the language to request data in. Languages is
            // still null at this point, so this call only sets languageSetiing.
            SetCurrentLanguageString();
            ReloadLanguages();
            AgreeCommand.Subscribe(
                async _ =>
                {
                    // Every language other than Japanese and English first gets a warning dialog,
                    // with its text and button taken in that language, and then continues.
                    if (languageSetiing != "ja" && languageSetiing != "en")
                    {
                        var title = string.Empty;
                        var message = this.stringResourceService.GetStringResource(ResourceKey.WarningInputInTheSelectedLanguageContents, languageSetiing);
                        var cansel = this.stringResourceService.GetStringResource(ResourceKey.WarningInputInTheSelectedLanguagePopupOkButton, languageSetiing);
                        await this.pageDialogService.DisplayAlertAsync(
                                title,
                                message,
                                cansel);
                    }                   
                    // The leading "/" makes the route absolute and resets the navigation stack,
                    // for example to "/NavigationPageEx/en.FilerPage".
                    await navigationService.NavigateAsync("/NavigationPageEx/" + languageSetiing + ".FilerPage");
                }
            ).AddTo(_disposables);

        }
       
        private async void SelectLanguage(LanguageMaster language)
        {
            // A null selection is ignored.
            if (language == null)
            {
                return;
            }

            // Picking the language that is already selected does nothing, so nothing is saved and
            // the page is not reloaded.
            if (SelectedLanguage.Key == language.Key)
            {
                return;
            }

            // Stored under the same key the view models read when they are built;
            // SavePropertiesAsync keeps it across app restarts.
            Xamarin.Forms.Application.Current.Properties[ AppPropertiesKey.Language ] = language.GetAppLangCode();
            await Xamarin.Forms.Application.Current.SavePropertiesAsync();
            // Switches the culture of the generated string resources to the new language code.
            Resources.Languages.Lang.Culture = new System.Globalization.CultureInfo(language.GetAppLangCode());

            SetCurrentLanguageString();

            // The page is replaced by a new agreement page rather than refreshed, so the new view
            // model reads the saved language.
            ReloadPage();
        }
        private void SetCurrentLanguageString()
        {
            // Falls back to "ja" when no language has been saved.
            this.languageSetiing = "ja";

            if (Xamarin.Forms.Application.Current.Properties.TryGetValue(AppPropertiesKey.Language, out object value))
            {
                this.languageSetiing = ( string )value;
            }

            // Languages is null on the first call from the constructor; there the flags are set
            // later by ReloadLanguages.
            if (Languages != null)
            {
                foreach (var mItem in Languages)
                {
                    mItem.Selected = mItem.LangCode == languageSetiing;
                }
            }
        }
        private void ReloadLanguages()
        {
            // The list is fetched for the current language, and then each entry's Selected flag is
            // set to whether its code matches that language.
            Languages = new ObservableCollection<LanguageMaster>( this.masterService.GetLanguageData(this.languageSetiing) );

            if( Languages != null )
            {
                foreach( var mItem in Languages )
                {
                    mItem.Selected = mItem.LangCode == this.languageSetiing;
                }
            }
        }

        private async void ReloadPage()
        {
            // Example: switching to "en" navigates to "/NavigationPageEx/en.AgreementPage" and
            // clears the navigation stack.
            await navigationService.NavigateAsync("/NavigationPageEx/" + this.languageSetiing + ".AgreementPage");
        }

    }
}
