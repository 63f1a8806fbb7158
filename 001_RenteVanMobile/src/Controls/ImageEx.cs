/*
 * Image with a bindable TintColor that defaults to Color.Default. The class stores the color, and
 * whatever reads TintColor uses it.
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Controls
{
    /// <summary>
    /// Image拡張クラス（画像をTintColorで塗りつぶす）
    /// </summary>
    public class ImageEx : Image
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(ImageEx), Color.Default);

        /// <summary>
        /// 画像の着色
        /// </summary>
        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }
    }
}
