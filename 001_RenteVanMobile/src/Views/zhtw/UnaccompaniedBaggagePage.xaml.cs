/*
 * Keeps the question button disabled until the embedded web content shows the reader has reached
 * its end, an answer is already chosen, or the page's script reports it doesn't scroll. Web view
 * navigation handlers are attached on construction and detached in Destroy.
 */
using System;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.zhtw
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnaccompaniedBaggagePage : ContentPage, IDestructible
    {
        public UnaccompaniedBaggagePage()
        {
            InitializeComponent();
            // Starts disabled; only the two navigation handlers below enable it.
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

        private void NavigatingEvent(object sender, WebNavigatingEventArgs e)
        {
            // Once enabled, nothing here disables it again.
            if (!QuestionButton.IsEnabled)
            {
                // A URL containing "bottom" or "about:blank" counts as having reached the end.
                bool isBottom = e.Url.Contains("bottom") || e.Url.Contains("about:blank");
                bool isAnswerSelect = QuestionButton.Answer != null;

                QuestionButton.IsEnabled = isBottom || isAnswerSelect;
            }
        }
        
        private void NavigatedEvent(object sender, WebNavigatedEventArgs e)
        {
            SwitchButtonEnable();
        }

        private async void SwitchButtonEnable()
        {
            string value = await WebViewContents.EvaluateJavaScriptAsync("isScroll()");
            // Any result other than the exact string "true", including null, enables the button.
            if (value != "true")
            {
                QuestionButton.IsEnabled = true;
            }
        }
    }
}
