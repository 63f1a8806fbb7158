/*
 * Keeps the question button disabled until the web view content counts as read: navigating to a
 * URL containing "bottom" or "about:blank", an existing answer, or a loaded page whose isScroll()
 * result is not "true" enables it. Destroy detaches both handlers.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;

namespace RenteVan.Mobile.Views.zhtw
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

        private void NavigatingEvent(object sender,WebNavigatingEventArgs e)
        {
            // Once enabled, the button is never disabled again by these handlers.
            if (!QuestionButton.IsEnabled)
            {
                QuestionButton.IsEnabled = (e.Url.Contains("bottom") || 
                    e.Url.Contains("about:blank")) || 
                    QuestionButton.Answer.HasValue;
            }
        }

        private void NavigatedEvent(object sender,WebNavigatedEventArgs e)
        {
            SwitchButtonEnable();
        }

        private async void SwitchButtonEnable()
        {
            // Any result other than the exact string "true" enables the button.
            if (await WebViewContents.EvaluateJavaScriptAsync("isScroll()") != "true")
            {
                QuestionButton.IsEnabled = true;
            }
        }
    }
}
