/*
 * Points a web view at a language-specific license page. The constructor resolves the language,
 * with ja as the fallback, and sets WebSource once by joining the platform base URL from IBaseUrl
 * with that language's License/index.html path.
 */
using RenteVan.Mobile.Services;
using Prism.Mvvm;
using Prism.Navigation;
using Reactive.Bindings;
using System;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenteVan.Mobile.ViewModels
{
    public class OSSLicensePageViewModel : BindableBase
    {
        readonly IBaseUrl baseUrlService;
        readonly IStringResourceService stringResourceService;
        readonly INavigationService navigationService;
        public ReactivePropertySlim<WebViewSource> WebSource { get; } = new ReactivePropertySlim<WebViewSource>();
        string languageSetiing;
        public OSSLicensePageViewModel(INavigationService navigationService, IStringResourceService stringResourceService, IBaseUrl baseUrlService)
        {
            this.navigationService = navigationService;
            this.stringResourceService = stringResourceService;
            this.baseUrlService = baseUrlService;
            if (Application.Current.Properties.TryGetValue(Constants.AppPropertiesKey.Language, out Object obj))
            {
                languageSetiing = (string)obj;
            }
            else
            {
                languageSetiing = Constants.LanguageType.ja;
            }
            // Path.Combine joins the base and "<language>/License/index.html"; WebSource is not
            // changed after construction.
            WebSource.Value = new UrlWebViewSource { Url = Path.Combine(baseUrlService.Get(), languageSetiing + "/License/index.html") };
        }
    }
}
