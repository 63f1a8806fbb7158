/*
 * XAML markup extension that returns a plain double chosen by Device.RuntimePlatform. Android and
 * iOS each have their own value, and any other platform gets 0.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteVan.Mobile.Controls
{
    /// <summary>
    /// プラットフォーム別の数値リソース（OnPlatform&lt;double&gt;と違い、C#から(double)で読める値を返す）
    /// </summary>
    public class OnPlatformDouble : IMarkupExtension<double>
    {
        /// <summary>
        /// An unset property stays 0, so a platform left out in XAML also gives 0.
        /// </summary>
        public double Android { get; set; }

        public double iOS { get; set; }

        /// <summary>
        /// 実行中のプラットフォームの値（どちらでもなければ0）
        /// </summary>
        public double ProvideValue(IServiceProvider serviceProvider)
        {
            // RuntimePlatform is a string, compared here with the Device.Android and Device.iOS
            // constants.
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return Android;
                case Device.iOS:
                    return iOS;
                default:
                    return 0d;
            }
        }

        /// <summary>
        /// The non-generic interface used by the XAML loader forwards to the typed method, so both
        /// return the same value, boxed here.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
