/*
 * Shows the tutorial web page for the current language, with "ja" as the default when no language
 * is stored. The caller can pass "showStartButton" to control the start button and "nextPage" to
 * choose where StartCommand navigates; without a page the command navigates to an empty path.
 * Destroy ends the start-command subscription.
 */
using System;
using System.Reactive.Disposables;
using Prism.Navigation;
using System.Reactive.Subjects;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using RenteVan.Mobile.Services;

namespace RenteVan.Mobile.ViewModels
{
    public class TutorialPageViewModel : INavigatingAware, IDestructible
    {
        public ReactivePropertySlim<Xamarin.Forms.WebViewSource> WebSource { get; } = new ReactivePropertySlim<Xamarin.Forms.WebViewSource>();
        public ReactivePropertySlim<bool> ShowStartButton { get; } = new ReactivePropertySlim<bool>();
        public ReactiveCommand StartCommand { get; } = new ReactiveCommand();


        private CompositeDisposable disposables = new CompositeDisposable();
        private string languageSetiing;
        private string nextPage;

        public TutorialPageViewModel(
            Prism.Navigation.INavigationService navigationService, IBaseUrl baseUrl)
        {
            if (Xamarin.Forms.Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out var locale))
            {
                this.languageSetiing = (string)locale;
            }
            else
            {
                this.languageSetiing = "ja";
            }
            this.WebSource.Value = new Xamarin.Forms.UrlWebViewSource
            {
                Url = System.IO.Path.Combine(
                    baseUrl.Get(),
                    this.languageSetiing + "/Tutorial/index.html")
            };
            this.StartCommand.Subscribe(async _ =>
            {
                await navigationService.NavigateAsync(this.nextPage ?? "");
            }).AddTo(this.disposables);
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            if (parameters.TryGetValue<bool>("showStartButton", out var showStartButton))
            {
                // The button flag changes only when the parameter is present; otherwise it keeps
                // its last value, false at first.
                this.ShowStartButton.Value = showStartButton;
            }
            // Each entry overwrites nextPage; a missing key leaves it null, which StartCommand
            // turns into an empty path.
            parameters.TryGetValue<string>("nextPage", out this.nextPage);
        }

        public void Destroy()
        {
            this.disposables.Dispose();
        }


    }
}
