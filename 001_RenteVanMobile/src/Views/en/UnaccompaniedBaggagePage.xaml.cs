/*
 * Enables the initially disabled question button once the web view shows the reader may proceed:
 * navigation to a URL containing "bottom" or "about:blank", an existing answer, or isScroll() not
 * returning "true". Handlers attached in the constructor are detached in Destroy.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenteVan.Mobile.Views.en {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnaccompaniedBaggagePage : ContentPage, Prism.Navigation.IDestructible {
        public UnaccompaniedBaggagePage () 
		{
            InitializeComponent();
            this.QuestionButton.IsEnabled = false;
            this.WebViewContents.Navigating += NavigatingEvent;
            this.WebViewContents.Navigated += NavigatedEvent;
        }
        public void Destroy()
        {
            // Unsubscribing stops the web view from invoking handlers on a destroyed page.
            this.WebViewContents.Navigating -= NavigatingEvent;
            this.WebViewContents.Navigated -= NavigatedEvent;
            this.QuestionButton.Destroy();
        }
        private void NavigatingEvent(object sender, WebNavigatingEventArgs e)
        {
            // Once enabled, the button is never disabled again here.
            if (!this.QuestionButton.IsEnabled)
            {
                this.QuestionButton.IsEnabled = e.Url.Contains("bottom") || e.Url.Contains("about:blank") || this.QuestionButton.Answer.HasValue;
            }
        }
        private void NavigatedEvent(object sender, WebNavigatedEventArgs e)
        {
            this.SwitchButtonEnable();
        }
        private async void SwitchButtonEnable()
        {
            var result = await this.WebViewContents.EvaluateJavaScriptAsync("isScroll()");
            // Any result other than exactly "true", including null, enables the button.
            if (result != "true")
            {
                this.QuestionButton.IsEnabled = true;
            }
        }
    }
}
