// Stand-in for the AiForms.Effects package (namespace AiForms.Effects): the four attached properties the
// app's views set (AlterLineHeight.Multiple, Border.Radius, ToFlatButton.RippleColor, Feedback.EffectColor).
// On a phone each one switches on a platform effect that draws it; without a platform there is nothing to
// draw, so each keeps its value on the element it is set on, where the platform side would read it.
using Xamarin.Forms;

namespace AiForms.Effects
{
    /// <summary>Line height of a Label, as a multiple of the font's own.</summary>
    public static class AlterLineHeight
    {
        public static readonly BindableProperty MultipleProperty =
            BindableProperty.CreateAttached("Multiple", typeof(double), typeof(AlterLineHeight), 1.0d);

        public static void SetMultiple(BindableObject view, double value) => view.SetValue(MultipleProperty, value);

        public static double GetMultiple(BindableObject view) => (double)view.GetValue(MultipleProperty);
    }

    /// <summary>Rounded corners of a view.</summary>
    public static class Border
    {
        public static readonly BindableProperty RadiusProperty =
            BindableProperty.CreateAttached("Radius", typeof(double), typeof(Border), 0d);

        public static void SetRadius(BindableObject view, double value) => view.SetValue(RadiusProperty, value);

        public static double GetRadius(BindableObject view) => (double)view.GetValue(RadiusProperty);
    }

    /// <summary>A flat Button whose press shows a ripple of this color.</summary>
    public static class ToFlatButton
    {
        public static readonly BindableProperty RippleColorProperty =
            BindableProperty.CreateAttached("RippleColor", typeof(Color), typeof(ToFlatButton), Color.Default);

        public static void SetRippleColor(BindableObject view, Color value) => view.SetValue(RippleColorProperty, value);

        public static Color GetRippleColor(BindableObject view) => (Color)view.GetValue(RippleColorProperty);
    }

    /// <summary>Touch feedback of a tappable view, in this color.</summary>
    public static class Feedback
    {
        public static readonly BindableProperty EffectColorProperty =
            BindableProperty.CreateAttached("EffectColor", typeof(Color), typeof(Feedback), Color.Transparent);

        public static void SetEffectColor(BindableObject view, Color value) => view.SetValue(EffectColorProperty, value);

        public static Color GetEffectColor(BindableObject view) => (Color)view.GetValue(EffectColorProperty);
    }
}
