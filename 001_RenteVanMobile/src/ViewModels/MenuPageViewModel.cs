/*
 * Builds the localized entries of the app menu and runs the commands behind them: closing the
 * modal menu, pushing a page or opening a web address outside the app. Each MenuItem carries
 * either a page name with optional parameters or a URL. NavigateAsync and NavigateUrlAsync each
 * act only on the kind of item they handle. The language read from application properties, with ja
 * as the fallback, selects both the item texts and the page-name prefix.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using RenteVan.Mobile.Services;

namespace RenteVan.Mobile.ViewModels
{
    class MenuPageViewModel
    {
        readonly INavigationService navigationService;
        readonly IStringResourceService stringResourceService;
        string languageSetiing;
        public ObservableCollection<MenuItem> MenuItems { private set; get; }
        public MenuPageViewModel(INavigationService navigationService, IStringResourceService stringResourceService)
        {
            this.navigationService = navigationService;
            this.stringResourceService = stringResourceService;
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out Object obj))
            {
                languageSetiing = (string)obj;
            }
            else
            {
                languageSetiing = Constants.LanguageType.ja;
            }

            // Four items name a page and the privacy policy item names only a localized URL; the
            // tutorial entry passes showStartButton false with its navigation.
            MenuItems = new ObservableCollection<MenuItem> {
                                new MenuItem { Name = stringResourceService.GetStringResource(Constants.ResourceKey.LanguageSettingPageTitle, languageSetiing), NaviPage="LanguageSettingPage"},
                                new MenuItem {
                                    Name =  stringResourceService.GetStringResource(Constants.ResourceKey.TutorialPageTitle, languageSetiing) ,
                                    NaviPage = "TutorialPage",
                                    NaviParams = new NavigationParameters {
                                        { "showStartButton", false },
                                    }
                                },
                                new MenuItem { Name =  stringResourceService.GetStringResource(Constants.ResourceKey.QAndAPageTitle, languageSetiing) ,NaviPage="QandAPage"},
                                new MenuItem { Name =  stringResourceService.GetStringResource(Constants.ResourceKey.LicensePageTitle, languageSetiing) ,NaviPage="OSSLicensePage"},
                                new MenuItem { Name = stringResourceService.GetStringResource(Constants.ResourceKey.PrivacyPolicyTitle, languageSetiing), NaviUrl = stringResourceService.GetStringResource(Constants.ResourceKey.PrivacyPolicyUrl, languageSetiing)}
                           };
            CloseCommand = new Command(Close);
            NavigationCommand = new Command<MenuItem>(NavigateAsync);
            NavigationUrlCommand = new Command<MenuItem>(NavigateUrlAsync);
        }

        public Command CloseCommand { get; set; }
        async void Close()
        {
            // Closes the menu by going back through modal navigation, with animation.
            await navigationService.GoBackAsync(null, useModalNavigation: true, animated: true);
        }

        public Command<MenuItem> NavigationCommand { get; set; }

        async void NavigateAsync(MenuItem item)
        {
            // Items without a page name, such as the privacy policy entry, are ignored here.
            if (item.NaviPage != null)
            {
                string naviPage = item.NaviPage ?? "";      // 表示名から遷移名取得(今回はNavigationパラメータとしてPage名を持たせる)
                // The target is the language code, a dot and the page name; NaviParams stays null
                // for items that set none.
                await navigationService.NavigateAsync(languageSetiing + "." + naviPage, item.NaviParams);
            }
        }

        public Command<MenuItem> NavigationUrlCommand { get; set; }

        async void NavigateUrlAsync(MenuItem item)
        {
            // Items with no URL are ignored.
            if (item.NaviUrl != null)
            {
                try
                {
                    // new Uri throws on a malformed address, and the catch below handles that
                    // exception along with browser errors by writing the message to the console.
                    await Browser.OpenAsync(new Uri(item.NaviUrl), BrowserLaunchMode.External);
                }
                catch (Exception e)
                {
                    //An unexpected error occured. No browser may be installed on the device.
                    System.Console.WriteLine(e.Message);
                }

            }
        }
    }
    /// <summary>
    /// Plain data holder for one menu entry; whether NaviPage or NaviUrl is set decides which
    /// command acts on it.
    /// </summary>
    class MenuItem
    {
        public string Name
        {
            set;
            get;
        }

        public string NaviPage
        {
            set;
            get;
        }

        public NavigationParameters NaviParams
        {
            set;
            get;
        }

        public string NaviUrl
        {
            set;
            get;
        }
    }

}
