/*
 * Enables a question button that starts disabled once the shown web content allows it, using two
 * web view handlers. Navigating turns it on for a target URL containing "bottom" or "about:blank",
 * or when an answer already exists. Navigated asks the page's isScroll() script and turns it on
 * unless the script returns "true". Destroy detaches both handlers.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenteVan.Mobile.Controls;
using Prism.Navigation;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using NavigationPage = Xamarin.Forms.NavigationPage;
using AiForms.Effects;
using System;

namespace RenteVan.Mobile.Views.zhcn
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
            this.QuestionButton.Destroy();
            WebViewContents.Navigating -= NavigatingEvent;
            WebViewContents.Navigated -= NavigatedEvent;
        }

        void NavigatingEvent(object sender, WebNavigatingEventArgs e)
        {
            // Checked only while disabled, so later navigation never turns the button back off.
            if (QuestionButton.IsEnabled == false)
            {
                var condtion = e.Url.Contains("bottom") || e.Url.Contains("about:blank");
                var passCondition = QuestionButton.Answer.HasValue;

                QuestionButton.IsEnabled = condtion || passCondition;
            }
        }

        void NavigatedEvent(object sender, WebNavigatedEventArgs e)
        {
            this.SwitchButtonEnable();
        }

        async void SwitchButtonEnable()
        {
            var results = await WebViewContents.EvaluateJavaScriptAsync("isScroll()");
            // Any result other than the exact string "true", null included, enables the button.
            if (results != "true")
            {
                QuestionButton.IsEnabled = true;
            }
        }
    }
}
