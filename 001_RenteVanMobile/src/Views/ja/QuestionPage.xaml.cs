/*
 * Enables the question button only once the embedded web content signals it has been read: a
 * navigation to a URL containing "bottom" or "about:blank", an existing answer, or a loaded page
 * whose isScroll() script does not report "true".
 */
using System;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ja
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionPage : ContentPage, IDestructible
    {
        public QuestionPage()
        {
            InitializeComponent();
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
            // The button is never disabled again here, so once enabled it stays enabled.
            if (!QuestionButton.IsEnabled)
            {
                bool reachedBottom = e.Url.Contains("bottom") || e.Url.Contains("about:blank");
                bool answered = QuestionButton.Answer.HasValue;
                // Because | does not short-circuit, both flags are always evaluated.
                QuestionButton.IsEnabled = reachedBottom | answered;
            }
        }

        private void NavigatedEvent(object sender, WebNavigatedEventArgs e)
        {
            SwitchButtonEnable();
        }

        private async void SwitchButtonEnable()
        {
            // Any result other than exactly "true" enables the button.
            if (await WebViewContents.EvaluateJavaScriptAsync("isScroll()") != "true")
            {
                QuestionButton.IsEnabled = true;
            }
        }
    }
}
