using System;
using RenteVan.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Views.ko
{
    using Prism.Navigation;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnaccompaniedBaggagePage : ContentPage, IDestructible
    {
        public UnaccompaniedBaggagePage()
        {
            InitializeComponent();
            // Completing the scroll finish button of the URL page allows you to navigate
            // 스크롤 완료 버튼은 URL 페이지가 완료되면 전진이 가능하도록 한다.
            this.QuestionButton.IsEnabled = false;
            // Both navigation events can enable the button, and Destroy detaches these same
            // handlers.
            this.WebViewContents.Navigating += this.NavigatingEvent;
            this.WebViewContents.Navigated += this.NavigatedEvent;
        }

        /// <summary>
        /// Unsubscribes the constructor's handlers before destroying the button, so no web view
        /// event reaches it afterwards.
        /// </summary>
        public void Destroy()
        {
            this.WebViewContents.Navigating -= this.NavigatingEvent;
            this.WebViewContents.Navigated -= this.NavigatedEvent;
            this.QuestionButton.Destroy();
        }

        private void NavigatingEvent(object sender, WebNavigatingEventArgs e)
        {
            // Once the button is enabled, none of these handlers disables it again, so the check
            // runs only while it is still disabled.
            if (!this.QuestionButton.IsEnabled)
            {
                // A navigation to any URL containing "bottom", or to about:blank, is enough to
                // enable the button.
                bool isUrl = e.Url.Contains("bottom") || e.Url.Contains("about:blank");
                // An answer that is already set also enables it, whatever the URL.
                bool isAnswer = this.QuestionButton.Answer != null;
                
                this.QuestionButton.IsEnabled = isUrl || isAnswer;
            }
        }
        
        private void NavigatedEvent(object sender, WebNavigatedEventArgs e)
        {
            this.SwitchButtonEnable();
        }
        
        private async void SwitchButtonEnable()
        {
            var result = await this.WebViewContents.EvaluateJavaScriptAsync("isScroll()");

            // Any result other than the exact string "true", including null, enables the button.
            if (result != "true")
            {
                this.QuestionButton.IsEnabled = true;
            }
        }
    }
}
