/*
 * Keeps the question button disabled until the user has reached the end of the web view content or
 * an answer exists. Web view navigation events drive the check, and Destroy detaches the handlers
 * the constructor attached.
 */
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.en
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionPage : ContentPage, IDestructible
    {
        public QuestionPage()
        {
            InitializeComponent();

            // Starts disabled; the navigation handlers below are what enable it.
            QuestionButton.IsEnabled = false;
            WebViewContents.Navigating += NavigatingEvent;
            WebViewContents.Navigated += NavigatedEvent;
        }

        public void Destroy()
        {
            QuestionButton.Destroy();
            WebViewContents.Navigating -= NavigatingEvent;
            WebViewContents.Navigated -= NavigatedEvent;
        }

        private void NavigatingEvent(object sender, WebNavigatingEventArgs e)
        {
            // Once enabled, later navigations skip the check, so these handlers never disable it
            // again.
            if (QuestionButton.IsEnabled == false)
            {
                // A URL containing "bottom" or "about:blank" counts as having reached the end.
                var reachedEnd = e.Url.Contains("bottom") || e.Url.Contains("about:blank");
                var answered = QuestionButton.Answer != null;
                QuestionButton.IsEnabled = reachedEnd || answered;
            }
        }

        private void NavigatedEvent(object sender, WebNavigatedEventArgs e)
            => SwitchButtonEnable();

        private async void SwitchButtonEnable()
        {
            var result = await WebViewContents.EvaluateJavaScriptAsync("isScroll()");

            // Any result other than the string "true", including null, enables the button.
            if (result != "true")
            {
                QuestionButton.IsEnabled = true;
            }
        }
    }
}
