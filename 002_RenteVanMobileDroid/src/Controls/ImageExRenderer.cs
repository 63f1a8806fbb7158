/*
 * Tints the native image of every ImageEx with its TintColor when the element is attached.
 */
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using RenteVan.Mobile.Controls;
using ImageRenderer = Xamarin.Forms.Platform.Android.ImageRenderer;

[assembly: ExportRenderer(typeof(ImageEx), typeof(RenteVan.Mobile.Droid.Controls.ImageExRenderer))]

namespace RenteVan.Mobile.Droid.Controls
{
    public class ImageExRenderer : ImageRenderer
    {
        public ImageExRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Image> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement != null)
            {
                var element = Element as ImageEx;

                if (element != null)
                {
                    // SrcIn keeps the image's alpha as a mask and fills it with the tint, so an
                    // icon on a transparent background becomes a single-colour shape.
                    Control.SetColorFilter(element.TintColor.ToAndroid(), PorterDuff.Mode.SrcIn);
                }
            }
        }
    }
}
