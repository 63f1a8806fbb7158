// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables, and AndroidX.Core's DrawableCompat:
// colours, PorterDuff modes and the drawables that 002's renderers build. Plain: each keeps what it is given.
using Android.Content.Res;

namespace Android.Graphics
{
    /// <summary>A colour as one ARGB int.</summary>
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Black => new Color(unchecked((int)0xff000000));
        public static Color White => new Color(unchecked((int)0xffffffff));

        public int ToArgb() => argb;

        public static explicit operator int(Color color) => color.argb;
    }

    public class PorterDuff
    {
        public enum Mode
        {
            SrcIn,
        }
    }
}

namespace Android.Graphics.Drawables
{
    public enum ShapeType
    {
        Rectangle,
    }

    /// <summary>
    /// Android's Drawable is abstract; this stub can be created directly with new, as the button
    /// renderer stub does for its icon.
    /// </summary>
    public class Drawable
    {
        /// <summary>
        /// Android's Drawable has no tint getter; this stub keeps the last SetTint and SetTintMode
        /// values so they can be read back.
        /// </summary>
        public int? Tint { get; private set; }
        public PorterDuff.Mode? TintMode { get; private set; }

        public virtual void SetTint(int tintColor) => Tint = tintColor;
        public virtual void SetTintMode(PorterDuff.Mode tintMode) => TintMode = tintMode;
    }

    public class GradientDrawable : Drawable
    {
        public ShapeType Shape { get; private set; }
        public ColorStateList Color { get; private set; }
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public Graphics.Color StrokeColor { get; private set; }

        public void SetShape(ShapeType shape) => Shape = shape;
        public void SetColor(ColorStateList colorStateList) => Color = colorStateList;
        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetStroke(int width, Graphics.Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }
    }

    public class InsetDrawable : Drawable
    {
        public InsetDrawable(Drawable drawable, int insetLeft, int insetTop, int insetRight, int insetBottom)
        {
            Drawable = drawable;
            Insets = new[] { insetLeft, insetTop, insetRight, insetBottom };
        }

        public Drawable Drawable { get; }
        public int[] Insets { get; }
    }

    public class RippleDrawable : Drawable
    {
        public RippleDrawable(ColorStateList color, Drawable content, Drawable mask)
        {
            Color = color;
            Content = content;
            Mask = mask;
        }

        public ColorStateList Color { get; }
        public Drawable Content { get; }
        public Drawable Mask { get; }
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    using Drawable = global::Android.Graphics.Drawables.Drawable;

    public static class DrawableCompat
    {
        // The stand-in's drawables take a tint themselves, so no wrapper is needed.
        public static Drawable Wrap(Drawable drawable) => drawable;
        public static void SetTint(Drawable drawable, int tint) => drawable.SetTint(tint);
        public static void SetTintMode(Drawable drawable, global::Android.Graphics.PorterDuff.Mode tintMode) => drawable.SetTintMode(tintMode);
    }
}
