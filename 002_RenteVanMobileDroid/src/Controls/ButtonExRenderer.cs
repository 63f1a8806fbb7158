/*
 * Tints the compound drawables (images drawn beside the text) of ButtonEx buttons with the
 * element's ImageTintColor once the native button exists. On API 22 and below, DrawableCompat
 * wraps, tints and reassigns each drawable. On newer versions a single-colour
 * CompoundDrawableTintList is set instead. The tint is applied only when an element is attached,
 * not when ImageTintColor changes later.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.Graphics.Drawable;
using RenteVan.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using ButtonRenderer = Xamarin.Forms.Platform.Android.AppCompat.ButtonRenderer;

[assembly: ExportRenderer(typeof(ButtonEx), typeof(RenteVan.Mobile.Droid.Controls.ButtonExRenderer))]

namespace RenteVan.Mobile.Droid.Controls
{
    public class ButtonExRenderer : ButtonRenderer
    {
        public ButtonExRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                var element = Element as ButtonEx;
                if (element != null)
                {
                    // Buildのレベルが低い場合の対応
                    if (Build.VERSION.SdkInt <= BuildVersionCodes.LollipopMr1) // Android API 22以下
                    {
                        // Android returns the slots in the order left, top, right, bottom, and an
                        // unused slot is null, so null entries are skipped below.
                        Drawable[] drawables = Control.GetCompoundDrawables();
                        if (drawables.Length == 0)
                        {
                            return;
                        }

                        for (var i = 0; i < drawables.Length; i++)
                        {
                            var drawable = drawables[i];
                            if (drawable != null)
                            {
                                // Wrap may return a different drawable, so the result is stored
                                // back into the array and set on the control below.
                                drawable = DrawableCompat.Wrap(drawable);
                                DrawableCompat.SetTint(drawable, (int)element.ImageTintColor.ToAndroid());
                                DrawableCompat.SetTintMode(drawable, PorterDuff.Mode.SrcIn);
                                drawables[i] = drawable;
                            }
                        }

                        // Indexes 0 to 3 depend on the four-slot array, and intrinsic bounds keeps
                        // each image at its natural size.
                        Control.SetCompoundDrawablesWithIntrinsicBounds(drawables[0], drawables[1], drawables[2], drawables[3]);
                    } else {
                        // An empty state set matches every state, so the one colour applies
                        // whether the button is pressed, disabled or idle.
                        Control.CompoundDrawableTintList = new Android.Content.Res.ColorStateList(
                            new int[][]
                            {
                                new int[]{}
                            },
                            new int[]
                            {
                                (int)element.ImageTintColor.ToAndroid()
                            });
                        }
                }
            }
        }
    }
}
