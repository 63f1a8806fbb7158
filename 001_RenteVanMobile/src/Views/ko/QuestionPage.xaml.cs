/*
 * Keeps the question button disabled until the web content has been read to its end or an answer
 * already exists. Navigation events on the web view check the target URL and query the loaded
 * page's isScroll() script to decide when to enable it; Destroy undoes this wiring.
 */
using System;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionPage : ContentPage, IDestructible
    {
        public QuestionPage()
        {
            InitializeComponent();

            // Starts disabled so that only the navigation handlers below can enable it.
            QuestionButton.IsEnabled = false;
            WebViewContents.Navigating += NavigatingEvent;
            WebViewContents.Navigated += NavigatedEvent;
        }

        public void Destroy()
        {
            QuestionButton.Destroy();
            // Unsubscribing stops the web view's events from calling back into this page after
            // Destroy.
            WebViewContents.Navigating -= NavigatingEvent;
            WebViewContents.Navigated -= NavigatedEvent;
        }

        private void NavigatingEvent(object sender, WebNavigatingEventArgs e)
        {
            // Only a disabled button is re-evaluated, so once enabled it stays enabled.
            if (QuestionButton.IsEnabled == false)
            {
                var isEnd = e.Url.Contains("bottom") || e.Url.Contains("about:blank");
                var isAnswer = QuestionButton.Answer != null;

                QuestionButton.IsEnabled = isEnd || isAnswer;
            }
        }

        private void NavigatedEvent(object sender, WebNavigatedEventArgs e)
        {
            SwitchButtonEnable();
        }

        private async void SwitchButtonEnable()
        {
            var isScroll = await WebViewContents.EvaluateJavaScriptAsync("isScroll()");
            // Any result other than the exact string "true", including null, enables the button.
            if (isScroll != "true")
                QuestionButton.IsEnabled = true;
        }
    }
}
