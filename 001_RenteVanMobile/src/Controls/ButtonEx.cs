/*
 * Button with a bindable ImageTintColor. The class only stores the color, which defaults to
 * Color.Default; applying it to the image happens wherever the value is read.
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Controls
{
    /// <summary>
    /// Button拡張クラス（ボタン画像をImageTintColorで着色）
    /// </summary>
    public class ButtonEx : Button
    {
        public static readonly BindableProperty ImageTintColorProperty =
            BindableProperty.Create(nameof(ImageTintColor), typeof(Color), typeof(ButtonEx), Color.Default);

        /// <summary>
        /// ボタン画像の着色
        /// </summary>
        public Color ImageTintColor
        {
            get => (Color)GetValue(ImageTintColorProperty);
            set => SetValue(ImageTintColorProperty, value);
        }
    }
}
