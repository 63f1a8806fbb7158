/*
 * Keeps the question button disabled until the web view reaches a URL containing "bottom" or
 * about:blank, an answer already exists, or the page script isScroll() returns something other
 * than "true". The constructor attaches the web view handlers and Destroy detaches them.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;

namespace RenteVan.Mobile.Views.zhcn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnaccompaniedBaggagePage : ContentPage, IDestructible
    {
        public UnaccompaniedBaggagePage()
        {
            InitializeComponent();
            
            // Starts disabled; only the handlers below turn it on, and nothing here turns it back
            // off.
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
            // Once the button is enabled, later navigations are ignored.
            if (!QuestionButton.IsEnabled)
            {
                var isBottom = e.Url.Contains("bottom") || e.Url.Contains("about:blank");
                var hasAnswer = QuestionButton.Answer.HasValue;
                QuestionButton.IsEnabled = isBottom | hasAnswer;
            }
        }

        void NavigatedEvent(object sender, WebNavigatedEventArgs e)
        {
            // EvaluateJavaScriptAsyncを直接呼ぶとクラッシュする為、非同期メソッドを経由
            SwitchButtonEnable();
        }

        async void SwitchButtonEnable()
        {
            var isScroll = await WebViewContents.EvaluateJavaScriptAsync("isScroll()");
            // Any result except the exact string "true" enables the button.
            if (isScroll != "true")
            {
                QuestionButton.IsEnabled = true;
            }
        }
    }
}
