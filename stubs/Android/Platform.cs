// Stand-in for Xamarin.Forms.Platform.Android (and its AppCompat namespace): Forms.Init, ExportRenderer, the renderer base classes
// that 002's renderers derive from, ElementChangedEventArgs, ToAndroid and ToPixels. A renderer is a view group;
// SetElement hands it the element and calls OnElementChanged, whose base creates the native control a platform
// would (a button with its image as icon, an image view, a text field, a layout with a minus and a plus button).
// Nothing is drawn.
using System;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>The activity handed to Init; renderers made with the old parameterless constructors use it.</summary>
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle) => Context = activity;
    }

    /// <summary>Joins a renderer to its element type; the platform hands these to Registrar.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type element, Type renderer) : base(element, renderer)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    using AView = global::Android.Views.View;
    using AColor = global::Android.Graphics.Color;

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    /// <summary>What the platform holds a renderer by: Registrar creates it, SetElement hands it its element.</summary>
    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        void SetElement(VisualElement element);
    }

    public abstract class VisualElementRenderer<TElement> : global::Android.Views.ViewGroup, IVisualElementRenderer
        where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        [Obsolete("Use the constructor that takes a Context")]
        protected VisualElementRenderer() : base(Forms.Context)
        {
        }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;

        public void SetElement(TElement element)
        {
            var oldElement = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected abstract TNativeView CreateNativeControl();

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (e.NewElement != null && Control == null)
            {
                Control = CreateNativeControl();
                AddView(Control);
            }
            base.OnElementChanged(e);
        }
    }

    public class ImageRenderer : ViewRenderer<Image, global::Android.Widget.ImageView>
    {
        public ImageRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Widget.ImageView CreateNativeControl() => new global::Android.Widget.ImageView(Context);
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, global::Android.Widget.EditText>
    {
        public DatePickerRenderer(Context context) : base(context)
        {
        }

        protected override global::Android.Widget.EditText CreateNativeControl() => new global::Android.Widget.EditText(Context);
    }

    public class StepperRenderer : ViewRenderer<Stepper, global::Android.Widget.LinearLayout>
    {
        public StepperRenderer(Context context) : base(context)
        {
        }

        // The minus button first, then the plus button.
        protected override global::Android.Widget.LinearLayout CreateNativeControl()
        {
            var layout = new global::Android.Widget.LinearLayout(Context);
            layout.AddView(new global::Android.Widget.Button(Context) { Text = "-" });
            layout.AddView(new global::Android.Widget.Button(Context) { Text = "+" });
            return layout;
        }
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self)
        {
            uint a = (uint)Math.Round(self.A * 255), r = (uint)Math.Round(self.R * 255);
            uint g = (uint)Math.Round(self.G * 255), b = (uint)Math.Round(self.B * 255);
            return new AColor(unchecked((int)(a << 24 | r << 16 | g << 8 | b)));
        }
    }

    public static class ContextExtensions
    {
        /// <summary>dp to pixels at the context's screen density.</summary>
        public static float ToPixels(this Context self, double dp) => (float)(dp * self.Resources.DisplayMetrics.Density);
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class ButtonRenderer : ViewRenderer<Button, global::AndroidX.AppCompat.Widget.AppCompatButton>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        protected override global::AndroidX.AppCompat.Widget.AppCompatButton CreateNativeControl() => new global::AndroidX.AppCompat.Widget.AppCompatButton(Context);

        // The button's image becomes the icon on the side that ContentLayout names (left, top, right, bottom).
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement?.ImageSource != null)
            {
                var icons = new global::Android.Graphics.Drawables.Drawable[4];
                icons[(int)e.NewElement.ContentLayout.Position] = new global::Android.Graphics.Drawables.Drawable();
                Control.SetCompoundDrawablesWithIntrinsicBounds(icons[0], icons[1], icons[2], icons[3]);
            }
        }
    }

    /// <summary>The navigation page's view group; the toolbar is added to it as a child.</summary>
    public class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        public NavigationPageRenderer(Context context) : base(context)
        {
        }

        [Obsolete("Use the constructor that takes a Context")]
        public NavigationPageRenderer()
        {
        }
    }
}
