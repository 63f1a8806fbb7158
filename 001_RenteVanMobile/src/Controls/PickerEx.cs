/*
 * Picker with a bindable PlaceholderColor that defaults to Color.Default. The class only stores
 * the color for the unselected title.
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Controls
{
    /// <summary>
    /// Picker拡張クラス（未選択時のタイトル色を指定）
    /// </summary>
    public class PickerEx : Picker
    {
        public static readonly BindableProperty PlaceholderColorProperty =
            BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(PickerEx), Color.Default);

        /// <summary>
        /// 未選択時に表示するタイトルの色
        /// </summary>
        public Color PlaceholderColor
        {
            get => (Color)GetValue(PlaceholderColorProperty);
            set => SetValue(PlaceholderColorProperty, value);
        }
    }
}
