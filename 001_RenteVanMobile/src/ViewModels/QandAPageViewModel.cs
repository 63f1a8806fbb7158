/*
 * Points a web view at the localized Q&A page: the constructor reads the stored language code,
 * falling back to "ja", and combines the base URL from the injected service with that language's
 * QandA/index.html path.
 */
using System.IO;
using Reactive.Bindings;
using Prism.Navigation;
using Xamarin.Forms;
using RenteVan.Mobile.Services;

namespace RenteVan.Mobile.ViewModels
{
    /// <summary>  
    /// Q&Aページ表示用VM
    /// </summary>  
    public class QandAPageViewModel
    {
        private readonly IBaseUrl baseUrlService;

        /// <summary>  
        /// WebViewに設定するURL
        /// </summary>  
        public ReactivePropertySlim<WebViewSource> WebSource { get; } = new ReactivePropertySlim<WebViewSource>();

        /// <summary>  
        /// コンストラクター
        /// </summary>  
        public QandAPageViewModel(
            INavigationService navigationService,
            IBaseUrl baseUrlService
            )
        {
            this.baseUrlService = baseUrlService;
            string language = "ja";
            // Set language code
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out object obj))
            {
                language = (string)obj;
            }
            // Path.Combine adds a separator only when the base lacks one, e.g. base "B" and "en"
            // give "B" plus separator plus "en/QandA/index.html".
            WebSource.Value = new UrlWebViewSource()
            {
                Url = Path.Combine(this.baseUrlService.Get(), $"{language}/QandA/index.html")
            };
        }
    }
}
