/*
 * Keeps the question button disabled until the web content has been scrolled to its end or cannot
 * scroll. Web view navigation events drive this: a navigation URL containing "bottom" or
 * "about:blank", or an existing answer, enables it, and after each load a script check enables it
 * when scrolling is not possible. Destroy detaches those handlers.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnaccompaniedBaggagePage : ContentPage, IDestructible
    {
        public UnaccompaniedBaggagePage()
        {
            InitializeComponent();
            QuestionButton.IsEnabled = false;

            WebViewContents.Navigating += NavigatingEvent;
            WebViewContents.Navigated += NavigatedEvent;
        }
        public void Destroy()
        {
            WebViewContents.Navigating -= NavigatingEvent;
            WebViewContents.Navigated -= NavigatedEvent;
            QuestionButton.Destroy();
        }
        void NavigatingEvent(object sender, WebNavigatingEventArgs e)
        {

            // Once the button is enabled, this check is skipped, so navigation never disables it
            // again.
            if (!QuestionButton.IsEnabled)
            {
                var reachedBottom = e.Url.Contains("bottom") || e.Url.Contains("about:blank");
                QuestionButton.IsEnabled = reachedBottom | QuestionButton.Answer.HasValue;
            }
        }
        void NavigatedEvent(object sender, WebNavigatedEventArgs e)
        {
            SwitchButtonEnable();
        }
        async void SwitchButtonEnable()
        {
            // Any result other than the exact string "true", including null, enables the button.
            if (await WebViewContents.EvaluateJavaScriptAsync("isScroll()") != "true")
            {
                QuestionButton.IsEnabled = true;
            }
        }
    }
}
