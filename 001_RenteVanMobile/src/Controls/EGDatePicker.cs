/*
 * DatePicker with four extra bindable properties: placeholder text, a start date and custom
 * minimum and maximum dates. The class only stores these values with their defaults; the display
 * behavior described in the comments depends on code that reads them.
 */
using System;
using Xamarin.Forms;

namespace RenteVan.Mobile.Controls
{
    /// <summary>
    /// DatePicker拡張クラス（未入力時のプレースホルダと、フォーカス時に適用する日付範囲）
    /// </summary>
    public class EGDatePicker : DatePicker
    {
        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(EGDatePicker), null);

        /// <summary>
        /// defaultValueCreator runs for each picker when the value is first needed, so
        /// DateTime.Today is taken at that moment rather than once when the type loads.
        /// </summary>
        public static readonly BindableProperty InitDateProperty =
            BindableProperty.Create(nameof(InitDate), typeof(DateTime), typeof(EGDatePicker), defaultValueCreator: bindable => DateTime.Today);

        /// <summary>
        /// A plain default value, shared by every picker that does not set it.
        /// </summary>
        public static readonly BindableProperty CustomMinimumDateProperty =
            BindableProperty.Create(nameof(CustomMinimumDate), typeof(DateTime), typeof(EGDatePicker), new DateTime(1900, 1, 1));

        public static readonly BindableProperty CustomMaximumDateProperty =
            BindableProperty.Create(nameof(CustomMaximumDate), typeof(DateTime), typeof(EGDatePicker), new DateTime(2100, 12, 31));

        /// <summary>
        /// 未入力（1900/1/1）の間に表示する文字列
        /// </summary>
        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        /// <summary>
        /// 未入力でフォーカスした時に設定する日付
        /// </summary>
        public DateTime InitDate
        {
            get => (DateTime)GetValue(InitDateProperty);
            set => SetValue(InitDateProperty, value);
        }

        /// <summary>
        /// フォーカス時にMinimumDateへ設定する日付
        /// </summary>
        public DateTime CustomMinimumDate
        {
            get => (DateTime)GetValue(CustomMinimumDateProperty);
            set => SetValue(CustomMinimumDateProperty, value);
        }

        /// <summary>
        /// フォーカス時にMaximumDateへ設定する日付
        /// </summary>
        public DateTime CustomMaximumDate
        {
            get => (DateTime)GetValue(CustomMaximumDateProperty);
            set => SetValue(CustomMaximumDateProperty, value);
        }
    }
}
