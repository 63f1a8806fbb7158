/*
 * Restyles every Xamarin.Forms Stepper, because the renderer is registered for the base type, as
 * two outlined white buttons with ButtonColor borders, text and ripple. OnElementChanged takes the
 * native minus and plus buttons, which are the control's first two children. ChangeAppearance
 * builds each button's background and layout, and getPressedColorSelector supplies the ripple
 * colour.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using StepperRenderer = Xamarin.Forms.Platform.Android.StepperRenderer;

[assembly: ExportRenderer(typeof(Stepper), typeof(RenteVan.Mobile.Droid.Controls.StepperExRenderer))]

namespace RenteVan.Mobile.Droid.Controls
{
    public class StepperExRenderer : StepperRenderer
    {
        public StepperExRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Stepper> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                // Child 0 is minus and child 1 is plus. The minus button gets the margin that
                // separates the pair.
                Android.Widget.Button minus = Control.GetChildAt(0) as Android.Widget.Button;
                Android.Widget.Button plus = Control.GetChildAt(1) as Android.Widget.Button;

                ChangeAppearance(minus, true);
                ChangeAppearance(plus);
            }
        }

        private void ChangeAppearance(Android.Widget.Button button, bool hasMargin = false)
        {
            button.StateListAnimator = null; // ボタン押下後の影を消す

            // 枠のビジュアルを定義
            var shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);

            var pressedColor = Android.Graphics.Color.White; // 押下時
            var enabledColor = Android.Graphics.Color.White; // 通常時
            var buttonColor = ((Xamarin.Forms.Color)Application.Current.Resources["ButtonColor"]).ToAndroid(); // ボタン色
            // Both the enabled and the not-enabled state map to white, so the fill looks the same
            // whether or not the button is enabled.
            var states = new Android.Content.Res.ColorStateList(
                new[] { new int[] { global::Android.Resource.Attribute.StateEnabled }, new int[] { -global::Android.Resource.Attribute.StateEnabled } },
                new int[] {
                    (int)enabledColor,  // StateEnabledで指定
                    (int)pressedColor // それ以外はこの色
            });
            shape.SetColor(states);

            shape.SetCornerRadius(Context.ToPixels(6));
            shape.SetStroke((int)Context.ToPixels(2), buttonColor); // ボーダーを指定

            // Pulls the outlined shape in by 1 px at top and bottom and leaves the left and right
            // edges flush.
            var inset = new InsetDrawable(shape, 0, 1, 0, 1);

            // when text is vertically aligned, there is whitespaces eating up space at top and bottom
            button.SetIncludeFontPadding(false);

            // 押下時の波紋設定
            var content = new RippleDrawable(getPressedColorSelector(buttonColor.ToArgb()), inset, null);
            button.Background = content;

            //文字を調整
            button.SetTextSize(Android.Util.ComplexUnitType.Sp, 24); //サイズ
            button.SetTextColor(buttonColor);

            // Sizes are in dp. On a screen of density 2, 50 by 28 dp becomes 100 by 56 px, and the
            // 3 dp margin becomes 6 px.
            var buttonSizeParams = new LinearLayout.LayoutParams((int)Context.ToPixels(50), (int)Context.ToPixels(28));

            // コントロール内のスペース
            if (hasMargin)
            {
                buttonSizeParams.RightMargin = (int)Context.ToPixels(3);
            }

            button.LayoutParameters = buttonSizeParams;
        }

        /// <summary>
        /// A single empty state set makes the ripple use this one colour in every state.
        /// </summary>
        private Android.Content.Res.ColorStateList getPressedColorSelector(int pressedColor)
        {
            return new Android.Content.Res.ColorStateList(
                new int[][]
                {
                    new int[]{}
                },
                new int[]
                {
                    pressedColor
                }
            );
        }
    }
}
