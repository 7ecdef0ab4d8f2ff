/*
 * Fluent helpers for building Xamarin.Forms styles in code. Clone starts a new style layered on an
 * existing one. Set appends a setter and returns the same style, so calls can be chained.
 */
using Xamarin.Forms;

namespace Xamarin.Forms
{
    public static class Xinions
    {
        /// <summary>
        /// Clone the specified style.
        /// </summary>
        /// <returns>Clone</returns>
        /// <param name="_style">Style.</param>
        public static Style Clone(this Style _style)
        {
            // The copy inherits from the original only through BasedOn, so later Set calls on the
            // copy add setters to the copy and leave the original's setters untouched.
            return new Style(_style.TargetType)
            {
                BasedOn = _style
            };
        }

        /// <summary>
        /// Set Property to Style
        /// </summary>
        /// <returns>The set.</returns>
        /// <param name="_style">Set.</param>
        /// <param name="property">Property.</param>
        /// <param name="value">Value.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        public static Style Set<T>(this Style _style, BindableProperty property, T value)
        {
            _style.Setters.Add(new Setter()
            {
                Property = property,
                Value = value
            });

            return _style;
        }
    }
}
