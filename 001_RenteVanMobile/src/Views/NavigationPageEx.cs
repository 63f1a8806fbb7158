/*
 * A NavigationPage whose constructor colors the bar from the application's "SecondaryBack"
 * resource with white text, so that resource must already exist.
 */
using Xamarin.Forms;

namespace RenteVan.Mobile.Views
{
    /// <summary>
    /// NavigationPage拡張クラス
    /// </summary>
    public class NavigationPageEx : NavigationPage
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NavigationPageEx()
        {
            this.BarBackgroundColor = (Color)Application.Current.Resources["SecondaryBack"];
            this.BarTextColor = Color.White;
        }
    }
}
