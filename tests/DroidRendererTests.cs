/*
 * Checks that the app's Android renderers style their native views as expected. Each test calls
 * StartApp, which starts the app harness, sets the screen density, initialises Forms with the
 * shared context and registers the renderers exported by the renderer assembly. Render then
 * resolves the renderer registered for an element, hands it the element and returns it as the
 * expected renderer type. The assertions inspect the native views it built. Pixel expectations are
 * dp values multiplied by Density.
 */
using System;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using RenteVan.Mobile.Controls;
using RenteVan.Mobile.Droid.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using AButton = Android.Widget.Button;
using ImageButton = Android.Widget.ImageButton;
using PorterDuff = Android.Graphics.PorterDuff;

namespace RenteVan.Tests
{
    // Job 19: the Android renderers of 002 on the Android stand-in. Each test does what the Android platform does:
    // Forms.Init with the activity, the renderers of 002's ExportRenderer lines registered, the renderer for the
    // element created with the context and handed the element, with the real App's resources loaded.
    public class DroidRendererTests
    {
        /// <summary>
        /// With a density of 3, every dp size the renderers use appears here times 3. For example,
        /// the stepper's 50 by 28 dp buttons are expected to be 150 by 84 px.
        /// </summary>
        const float Density = 3f;
        /// <summary>
        /// ARGB colour values above int.MaxValue need unchecked so they can be compared with the
        /// int colours Android views report.
        /// </summary>
        static readonly int Black = unchecked((int)0xff000000);
        static readonly int ButtonColor = unchecked((int)0xff007aff);   // Colors.xaml
        static readonly int PaleTextColor = unchecked((int)0xff8a8a8f);
        static readonly int AccentColor = unchecked((int)0xffffe500);

        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own context.
        /// StartApp sets its density before anything is rendered.
        /// </summary>
        readonly Context context = new Context();

        /// <summary>
        /// The harness starts first so the App's resources exist before rendering. Registering the
        /// ExportRenderer attributes lets the Registrar map each Forms type to its renderer, which
        /// Render needs.
        /// </summary>
        static AppHarness StartApp(Context context)
        {
            var app = AppHarness.Start("en-US");
            context.Resources.DisplayMetrics.Density = Density;
            Forms.Init(context, null);
            Registrar.RegisterRenderers(typeof(ButtonExRenderer).Assembly.GetCustomAttributes<ExportRendererAttribute>().ToArray<HandlerAttribute>());
            return app;
        }

        T Render<T>(VisualElement element) where T : class
        {
            // The handler is chosen by the element's runtime type. If another renderer was
            // registered for that type, the IsAssignableFrom check below fails the test.
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context);
            renderer.SetElement(element);
            return Assert.IsAssignableFrom<T>(renderer);
        }

        [Fact]
        public void ButtonExTintsItsIconOnOldAndNewAndroid()
        {
            using var app = StartApp(context);
            var tint = (Xamarin.Forms.Color)Application.Current.Resources["ButtonColor"];

            // SdkInt is static and is read while rendering. Below M (API 23), the tint is expected
            // on the compound drawable itself, with no tint list on the button.
            Build.VERSION.SdkInt = BuildVersionCodes.LollipopMr1;
            var old = Render<ButtonExRenderer>(new ButtonEx { ImageSource = "ico_delete.png", ImageTintColor = tint }).Control;
            var icon = old.GetCompoundDrawables()[0];
            Assert.Equal(ButtonColor, icon.Tint);
            Assert.Equal(PorterDuff.Mode.SrcIn, icon.TintMode);
            Assert.Null(old.CompoundDrawableTintList);

            // From M on, the tint is expected as the button's tint list instead, and the drawable
            // is left untinted.
            Build.VERSION.SdkInt = BuildVersionCodes.M;
            var current = Render<ButtonExRenderer>(new ButtonEx { ImageSource = "ico_delete.png", ImageTintColor = tint }).Control;
            Assert.Equal(ButtonColor, current.CompoundDrawableTintList.GetColorForState(new[] { Android.Resource.Attribute.StateEnabled }, 0));
            // An empty state set checks the default colour as well as the enabled one.
            Assert.Equal(ButtonColor, current.CompoundDrawableTintList.GetColorForState(new int[0], 0));
            Assert.Null(current.GetCompoundDrawables()[0].Tint);
        }

        [Fact]
        public void ImageExFiltersItsImageWithTintColor()
        {
            using var app = StartApp(context);
            var image = Render<ImageExRenderer>(new ImageEx { Source = "number.png", TintColor = Xamarin.Forms.Color.Black }).Control;

            // ColorFilterColor is nullable, and Value throws if no filter was set. That also fails
            // the test.
            Assert.Equal(Black, (int)image.ColorFilterColor.Value);
            Assert.Equal(PorterDuff.Mode.SrcIn, image.ColorFilterMode);
        }

        [Fact]
        public void StepperButtonsGetSizeColourAndMargin()
        {
            using var app = StartApp(context);
            var layout = Render<StepperExRenderer>(new Stepper()).Control;
            var minus = (AButton)layout.GetChildAt(0);
            var plus = (AButton)layout.GetChildAt(1);

            foreach (var button in new[] { minus, plus })
            {
                var size = (LinearLayout.LayoutParams)button.LayoutParameters;
                Assert.Equal((50 * 3, 28 * 3), (size.Width, size.Height));
                Assert.Equal((ComplexUnitType.Sp, 24f), (button.TextSizeUnit, button.TextSize));
                Assert.Equal(ButtonColor, button.CurrentTextColor);
                Assert.False(button.IncludeFontPadding);
                // The background is unwrapped layer by layer, from the ripple to the inset to the
                // rounded shape. The shape carries the 2 dp stroke and 6 dp corners.
                var shape = (GradientDrawable)((InsetDrawable)((RippleDrawable)button.Background).Content).Drawable;
                Assert.Equal((2 * 3, ButtonColor), (shape.StrokeWidth, (int)shape.StrokeColor));
                Assert.Equal(6 * 3f, shape.CornerRadius);
            }
            // A 3 dp margin is expected only to the right of the minus button, which separates the
            // pair.
            Assert.Equal(3 * 3, ((LinearLayout.LayoutParams)minus.LayoutParameters).RightMargin);
            Assert.Equal(0, ((LinearLayout.LayoutParams)plus.LayoutParameters).RightMargin);
        }

        // Unset (1900/1/1) shows the placeholder in the pale colour; the first focus moves the date to InitDate
        // and applies the custom bounds; a date picked later is kept on the next focus.
        [Fact]
        public void DatePickerShowsPlaceholderUntilFocusedThenInitDateAndBounds()
        {
            using var app = StartApp(context);
            var today = DateTime.Today;
            // The 1900/1/1 date is the value the renderer treats as unset, so the placeholder is
            // shown instead.
            var picker = new EGDatePicker
            {
                Placeholder = "Date of entry",
                Date = new DateTime(1900, 1, 1),
                InitDate = today.AddDays(1),
                CustomMinimumDate = today,
                CustomMaximumDate = today.AddYears(1),
            };
            var text = Render<EGDatePickerRenderer>(picker).Control;
            Assert.Equal("Date of entry", text.Text);
            Assert.Equal(PaleTextColor, text.CurrentTextColor);

            var focus = (IVisualElementController)picker;
            // Setting IsFocused through the renderer's key mimics the platform reporting focus.
            // This is what triggers the move to InitDate.
            focus.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            Assert.Equal(today.AddDays(1), picker.Date);
            Assert.Equal((today, today.AddYears(1)), (picker.MinimumDate, picker.MaximumDate));
            Assert.Equal(today.AddDays(1).ToShortDateString(), text.Text);
            Assert.Equal(Black, text.CurrentTextColor);

            // Unfocusing before changing the date makes the next focus a second one, so InitDate
            // must not overwrite the picked date.
            focus.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            picker.Date = today.AddDays(10);
            focus.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            Assert.Equal(today.AddDays(10), picker.Date);
            Assert.Equal(today.AddDays(10).ToShortDateString(), text.Text);
        }

        // The app's navigation bar: menu items get 20sp text, 16dp start padding and vertical centring,
        // the back button the accent colour, on every layout pass.
        [Fact]
        public void NavigationBarMenuTextAndBackButtonTint()
        {
            using var app = StartApp(context);
            // MainPage is rendered because it is the app's navigation page. The toolbar is built
            // by hand below, so the renderer has one to style.
            var renderer = Render<Mobile.Droid.Views.NavigationPageExRenderer>(app.App.MainPage);
            var toolbar = new Toolbar(context);
            var back = new ImageButton(context);
            var menu = new ActionMenuView(context);
            var item = new TextView(context) { Text = "Menu" };
            // Only the left padding is expected to change, to 16 dp (48 px). The 5, 7 and 9 values
            // must be kept.
            item.SetPadding(0, 5, 7, 9);
            toolbar.AddView(back);
            toolbar.AddView(menu);
            menu.AddView(item);
            renderer.AddView(toolbar);

            // The styling is applied during layout, so every assertion below depends on this pass.
            renderer.Layout(0, 0, 1080, 1920);

            Assert.Equal((ComplexUnitType.Sp, 20f), (item.TextSizeUnit, item.TextSize));
            Assert.Equal((16 * 3, 5, 7, 9), (item.PaddingLeft, item.PaddingTop, item.PaddingRight, item.PaddingBottom));
            Assert.Equal(GravityFlags.CenterVertical, item.Gravity);
            Assert.Equal(AccentColor, (int)back.ColorFilterColor.Value);
            Assert.Equal(PorterDuff.Mode.SrcIn, back.ColorFilterMode);
        }
    }
}
