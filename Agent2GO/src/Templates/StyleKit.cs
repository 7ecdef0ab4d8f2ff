/*
 * Colours and icons shared by the duty card views.
 */
using Xamarin.Forms;

namespace Agent2GO.Templates
{
    /// <summary>
    /// Color here is Xamarin.Forms.Color, not Agent2GO.Helpers.Color, because only Xamarin.Forms is
    /// imported; each hex string is parsed once, when the class is first used.
    /// </summary>
    public static class StyleKit
    {
        public static readonly Color CardBorderColor = Color.FromHex("#DDDDDD");
        public static readonly Color CardFooterBackgroundColor = Color.FromHex("#F5F5F5");
        public static readonly Color LightTextColor = Color.FromHex("#616161");
        public static readonly Color MediumGrey = Color.FromHex("#9E9E9E");

        public static class Status
        {
            public static readonly Color AlertColor = Color.FromHex("#F57C00");
            /// <summary>
            /// Same hex as Helpers.Color.Green but a separate value, so changing one leaves the
            /// other as it is.
            /// </summary>
            public static readonly Color CompletedColor = Color.FromHex("#388E3C");
            public static readonly Color UnresolvedColor = Color.FromHex("#D32F2F");
        }

        public static class Icons
        {
            /// <summary>
            /// A string converts implicitly to FileImageSource. On Android these names match the
            /// alert, completed, unresolved, cog, small_calendar and small_clock drawables, so
            /// renaming an image needs the name here changed too.
            /// </summary>
            public static readonly FileImageSource Alert = "alert.png";
            public static readonly FileImageSource Completed = "completed.png";
            public static readonly FileImageSource Unresolved = "unresolved.png";
            public static readonly FileImageSource Cog = "cog.png";
            public static readonly FileImageSource SmallCalendar = "small_calendar.png";
            public static readonly FileImageSource SmallClock = "small_clock.png";
        }
    }
}
