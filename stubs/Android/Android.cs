// Stand-in for Mono.Android's Android.Content, Android.Content.Res, Android.OS, Android.Runtime, Android.Util and
// Android.Resource: the context with its display metrics, the Android version, dp conversion and the
// state_enabled attribute, as far as 002's renderers use them. Plain: values are kept, nothing is drawn.
using System.Linq;

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            // android.R.attr.state_enabled
            public const int StateEnabled = 0x0101009e;
        }
    }
}

namespace Android.Content
{
    /// <summary>The activity's context; its Resources hold the screen density.</summary>
    public class Context
    {
        public Res.Resources Resources { get; } = new Res.Resources();
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();
    }

    /// <summary>Colours per state set; the first state set that the view's states satisfy gives the colour.</summary>
    public class ColorStateList
    {
        readonly int[][] states;
        readonly int[] colors;

        public ColorStateList(int[][] states, int[] colors)
        {
            this.states = states;
            this.colors = colors;
        }

        // A positive id must be among the view's states, a negative one must not; an empty set matches any.
        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (int i = 0; i < states.Length; i++)
            {
                if (states[i].All(s => s > 0 ? stateSet.Contains(s) : !stateSet.Contains(-s)))
                    return colors[i];
            }
            return defaultColor;
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        LollipopMr1 = 22,
        M = 23,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The device's API level; settable so that either branch of a version check can run.</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.M;
        }
    }

    /// <summary>The saved state handed to Forms.Init.</summary>
    public class Bundle
    {
    }
}

namespace Android.Runtime
{
    // ButtonExRenderer.cs imports this namespace without using anything from it; a namespace exists only with a type in it.
    internal static class NamespaceHolder
    {
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public class DisplayMetrics
    {
        /// <summary>Pixels per dp (1 on a 160 dpi screen).</summary>
        public float Density { get; set; } = 1f;

        /// <summary>Pixels per sp: the density times the user's font scale.</summary>
        public float ScaledDensity { get; set; } = 1f;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                default: return value;
            }
        }
    }
}
