/*
 * Styles the toolbar of NavigationPageEx: menu text items are enlarged and padded, and the
 * navigation icon is tinted with the AccentColor resource. OnViewAdded keeps a reference to the
 * toolbar when the base renderer adds it. OnLayout reapplies the styling after every layout pass,
 * so items added or rebuilt since the last pass are also styled. Nothing happens until a toolbar
 * has been captured.
 */
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: Xamarin.Forms.ExportRenderer(typeof(RenteVan.Mobile.Views.NavigationPageEx), typeof(RenteVan.Mobile.Droid.Views.NavigationPageExRenderer))]

namespace RenteVan.Mobile.Droid.Views
{
    public class NavigationPageExRenderer : NavigationPageRenderer {
        //ナビゲーションバーのメニューボタンの文字サイズ
        private const float NAVIGATION_BAR_FONT_SIZE = 20f;
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;

        public NavigationPageExRenderer() { }

        public override void OnViewAdded(Android.Views.View child)
        {
            base.OnViewAdded(child);
            // This is an exact type match, so a subclass of Toolbar would not be captured.
            if (child.GetType() == typeof(AndroidX.AppCompat.Widget.Toolbar))
            {
                _toolbar = (AndroidX.AppCompat.Widget.Toolbar)child;
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            SetActionMenuButtonFontSize();
        }

        private void SetActionMenuButtonFontSize()
        {
            if (_toolbar != null)
            {
                var count = _toolbar.ChildCount;
                for (int i = 0; i < count; i++)
                {
                    var view = _toolbar.GetChildAt(i);
                    var t = view.GetType();
                    // Only the TextView children of an ActionMenuView, which are the text menu
                    // items, are resized. Items that are not TextViews are skipped.
                    if (t == typeof(AndroidX.AppCompat.Widget.ActionMenuView))
                    {
                        var actionMenuView = (AndroidX.AppCompat.Widget.ActionMenuView)view;
                        for (int j = 0; j < actionMenuView.ChildCount; j++)
                        {
                            TextView text = actionMenuView.GetChildAt(j) as TextView;
                            if (text != null)
                            {
                                text.SetTextSize(Android.Util.ComplexUnitType.Sp, NAVIGATION_BAR_FONT_SIZE);
                                // This is 16 dp converted for the screen, for example 48 px at
                                // density 3. Only the left padding changes, and the end padding is
                                // passed as the right one.
                                var paddingSide = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 16.0f, Context.Resources.DisplayMetrics);
                                text.SetPadding(paddingSide, text.PaddingTop, text.PaddingEnd, text.PaddingBottom);
                                text.Gravity = Android.Views.GravityFlags.CenterVertical;
                            }
                        }
                    }
                    else
                    {
                        // Any other ImageButton directly in the toolbar, such as the back button,
                        // is tinted, and SrcIn recolours its opaque pixels.
                        ImageButton navigationImage = view as ImageButton;
                        if (navigationImage != null)
                        {
                            var tintColor = ((Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["AccentColor"]).ToAndroid(); // アクセントカラー
                            navigationImage.SetColorFilter(tintColor, Android.Graphics.PorterDuff.Mode.SrcIn); //戻るボタンのカラー
                        }
                    }
                }
            }
        }
    }
}
