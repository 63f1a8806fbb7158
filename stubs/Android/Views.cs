// Stand-in for Mono.Android's Android.Views and Android.Widget and for AndroidX.AppCompat.Widget: the views that
// 002's renderers adjust (buttons, text, images, layouts, the toolbar). Plain: each keeps what it is given,
// nothing is measured or drawn; AddView and Layout call OnViewAdded and OnLayout as Android does.
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Animation
{
    public class StateListAnimator
    {
    }
}

namespace Android.Views
{
    [System.Flags]
    public enum GravityFlags
    {
        CenterVertical = 0x10,
    }

    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public Animation.StateListAnimator StateListAnimator { get; set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        // Left-to-right layout: the end is the right.
        public int PaddingEnd => PaddingRight;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        int left, top, right, bottom;

        /// <summary>Places the view; OnLayout is told whether its bounds changed.</summary>
        public void Layout(int l, int t, int r, int b)
        {
            // Android runs OnLayout only when the bounds changed or a layout was requested; this
            // stub calls OnLayout on every Layout call and passes the comparison as the changed
            // flag.
            bool changed = l != left || t != top || r != right || b != bottom;
            left = l; top = t; right = r; bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => children.Count;

        /// <summary>
        /// Android returns null for an index outside the children; here the list indexer throws
        /// ArgumentOutOfRangeException instead.
        /// </summary>
        public View GetChildAt(int index) => children[index];

        /// <summary>
        /// Android throws IllegalStateException when the child already has a parent; this stub has
        /// no such check and can add one view to several groups.
        /// </summary>
        public void AddView(View child)
        {
            children.Add(child);
            OnViewAdded(child);
        }

        public virtual void OnViewAdded(View child)
        {
        }

        public class LayoutParams
        {
            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int RightMargin { get; set; }
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        readonly Drawable[] compoundDrawables = new Drawable[4];

        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; } = "";
        public int CurrentTextColor { get; private set; }
        public GravityFlags Gravity { get; set; }
        public bool IncludeFontPadding { get; private set; } = true;
        public ComplexUnitType TextSizeUnit { get; private set; }
        public float TextSize { get; private set; }
        public ColorStateList CompoundDrawableTintList { get; set; }

        public void SetTextColor(Color color) => CurrentTextColor = (int)color;
        public void SetIncludeFontPadding(bool includepad) => IncludeFontPadding = includepad;

        /// <summary>
        /// Android converts the size to pixels, and TextSize then reads in pixels; this stub keeps
        /// the unit and the raw size as given.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSizeUnit = unit;
            TextSize = size;
        }

        /// <summary>The icons at the left, top, right and bottom.</summary>
        public Drawable[] GetCompoundDrawables() => (Drawable[])compoundDrawables.Clone();

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            compoundDrawables[0] = left;
            compoundDrawables[1] = top;
            compoundDrawables[2] = right;
            compoundDrawables[3] = bottom;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public Color? ColorFilterColor { get; private set; }
        public PorterDuff.Mode? ColorFilterMode { get; private set; }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilterColor = color;
            ColorFilterMode = mode;
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatButton : Android.Widget.Button
    {
        public AppCompatButton(Context context) : base(context)
        {
        }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }
    }

    public class ActionMenuView : ViewGroup
    {
        public ActionMenuView(Context context) : base(context)
        {
        }
    }
}
