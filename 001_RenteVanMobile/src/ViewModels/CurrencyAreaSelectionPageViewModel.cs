/*
 * Lists currency areas. Its command sends the tapped area name to the currency selection page,
 * together with the declaration, article number and selected currency it received. OnNavigatingTo
 * must run first to store those values, and NavigateAsync passes them on unchanged. The language
 * read in the constructor picks which language's page is opened next.
 */
using System.Windows.Input;
using RenteVan.Mobile.Models;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    /// <summary>
    /// 地域選択画面。タップされた地域名を area として、受け取った申告データ・物品番号・選択中の通貨と
    /// 一緒に通貨選択画面へ渡す。
    /// </summary>
    public class CurrencyAreaSelectionPageViewModel : BindableBase, INavigatingAware
    {
        readonly INavigationService navigationService;
        DeclarationInfo declaration;
        /// <summary>
        /// Carried from the previous page to the next one without being used here.
        /// </summary>
        int otherArticleNo;
        int selectedCurrency;
        string languageSetiing;

        public ICommand NavigationCommand { get; }

        /// <summary>
        /// The area comes from the command parameter, so the view's binding decides which string is
        /// sent.
        /// </summary>
        async void NavigateAsync(string area)
        {
            var parameters = new NavigationParameters { { "area", area }
                                                      , { "customsDeclaration", declaration }
                                                      , { "otherArticleNo", otherArticleNo }
                                                      , { "selectedCurrency", selectedCurrency } };
            await navigationService.NavigateAsync(languageSetiing + ".CurrencySelectionPage", parameters);
        }

        public CurrencyAreaSelectionPageViewModel(INavigationService navigationService)
        {
            this.navigationService = navigationService;
            // Without a saved language, the next page name gets the "ja" prefix.
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out object obj))
            {
                languageSetiing = (string)obj;
            }
            else
            {
                languageSetiing = Constants.LanguageType.ja;
            }
            NavigationCommand = new DelegateCommand<string>(NavigateAsync);
        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {
            parameters.TryGetValue("customsDeclaration", out declaration);
            // If a key is missing, TryGetValue leaves the out value at its default: null for the
            // declaration, 0 for the two integers.
            parameters.TryGetValue("otherArticleNo", out otherArticleNo);
            parameters.TryGetValue("selectedCurrency", out selectedCurrency);
        }
    }
}
