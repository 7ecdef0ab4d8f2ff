/*
 * The app's own palette. Each colour converts to a Xamarin.Forms colour, by ToFormsColor or
 * wherever a Xamarin.Forms colour is expected.
 */
namespace Agent2GO.Helpers
{
    public struct Color
    {
        /// <summary>
        /// The string is not checked here; it is passed to Xamarin.Forms.Color.FromHex again at
        /// every conversion, so a malformed value only shows up when the colour is used.
        /// </summary>
        readonly string hex;

        /// <summary>
        /// Private, so values come only from the static colours or FromHex.
        /// </summary>
        Color(string hex)
        {
            this.hex = hex;
        }

        public static readonly Color Blue = new Color("#1976D2");
        public static readonly Color Green = new Color("#388E3C");
        public static readonly Color Gray = new Color("#757575");
        public static readonly Color DarkGray = new Color("#424242");
        public static readonly Color LightGray = new Color("#EEEEEE");
        public static readonly Color White = new Color("#FFFFFF");
        public static readonly Color Black = new Color("#000000");
        /// <summary>
        /// Eight digits are read as alpha first, so alpha 00 makes this a fully see-through white.
        /// </summary>
        public static readonly Color Transparent = new Color("#00FFFFFF");

        public static Color FromHex(string hex)
        {
            return new Color(hex);
        }

        public Xamarin.Forms.Color ToFormsColor()
        {
            return Xamarin.Forms.Color.FromHex(hex);
        }

        public static implicit operator Xamarin.Forms.Color(Color color)
        {
            return color.ToFormsColor();
        }
    }
}
