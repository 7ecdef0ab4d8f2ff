// Stand-in for the TK.CustomMap library (not served by any registry here): only the members the app
// calls. Nothing is drawn; a route set on the map is measured on the great circle between its ends.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using TK.CustomMap.Overlays;

namespace TK.CustomMap
{
    public class TKGenericEventArgs<T> : EventArgs
    {
        public T Value { get; }
        public TKGenericEventArgs(T value) { Value = value; }
    }

    public class TKCustomMapPin : BindableObject
    {
        public string Title { get; set; }
        public Position Position { get; set; }
        public ImageSource Image { get; set; }
        public bool IsVisible { get; set; } = true;
        public Point Anchor { get; set; }
        public Color DefaultPinColor { get; set; }
    }

    public class TKCustomMap : Map
    {
        TKCustomMapPin selectedPin;
        IEnumerable<TKRoute> routes;

        public TKCustomMap(MapSpan region) : base(region) { MapRegion = region; }

        public event EventHandler<TKGenericEventArgs<TKCustomMapPin>> PinSelected;
        public event EventHandler<TKGenericEventArgs<Models.TKRouteCalculationError>> RouteCalculationFailed;
        public event EventHandler<TKGenericEventArgs<TKRoute>> RouteCalculationFinished;

        public bool IsRegionChangeAnimated { get; set; }
        public MapSpan MapRegion { get; set; }
        public IEnumerable<TKCustomMapPin> CustomPins { get; set; }
        public IEnumerable<TKCircle> Circles { get; set; }
        public IEnumerable<TKPolyline> Polylines { get; set; }

        public TKCustomMapPin SelectedPin
        {
            get { return selectedPin; }
            set { selectedPin = value; PinSelected?.Invoke(this, new TKGenericEventArgs<TKCustomMapPin>(value)); }
        }

        public IEnumerable<TKRoute> Routes
        {
            get { return routes; }
            set
            {
                routes = value;
                foreach (var route in (value ?? Enumerable.Empty<TKRoute>()).ToList())
                {
                    if (route.Source.Latitude == 0 && route.Source.Longitude == 0 || route.Destination.Latitude == 0 && route.Destination.Longitude == 0)
                    {
                        RouteCalculationFailed?.Invoke(this, new TKGenericEventArgs<Models.TKRouteCalculationError>(new Models.TKRouteCalculationError(route)));
                        continue;
                    }
                    // The library finds a road route, and here the straight great-circle distance
                    // is used instead. It is worked out before the setter returns, and TravelTime
                    // is that distance over a fixed speed in m/s: for example, 1000 m gives 1000 /
                    // 1.4 ≈ 714 s walking and 1000 / 13.9 ≈ 72 s driving.
                    route.Distance = Distance.BetweenPositions(route.Source, route.Destination).Meters;
                    route.TravelTime = route.Distance / (route.TravelMode == TKRouteTravelMode.Walking ? 1.4 : 13.9);
                    RouteCalculationFinished?.Invoke(this, new TKGenericEventArgs<TKRoute>(route));
                }
            }
        }
    }

    public enum TKRouteTravelMode { Driving, Walking }
}

namespace TK.CustomMap.Overlays
{
    public class TKOverlay
    {
        public Color Color { get; set; }
    }

    public class TKRoute : TKOverlay
    {
        public Position Source { get; set; }
        public Position Destination { get; set; }
        public int LineWidth { get; set; }
        public TKRouteTravelMode TravelMode { get; set; }
        public double Distance { get; set; }
        public double TravelTime { get; set; }
    }

    public class TKCircle : TKOverlay
    {
        public Position Center { get; set; }
        public double Radius { get; set; }
        public Color StrokeColor { get; set; }
        public int StrokeWidth { get; set; }
    }

    public class TKPolyline : TKOverlay
    {
        public List<Position> LineCoordinates { get; set; }
    }
}

namespace TK.CustomMap.Models
{
    public class TKRouteCalculationError
    {
        public TKRoute Route { get; }
        public TKRouteCalculationError(TKRoute route) { Route = route; }
    }
}

namespace TK.CustomMap.Api
{
    public class TKNativePlacesApi
    {
        public static TKNativePlacesApi Instance { get; } = new TKNativePlacesApi();
        public void DisconnectAndRelease() { }
    }
}

namespace TK.CustomMap.Api.Google
{
    public static class GmsPlace
    {
        /// <summary>
        /// The key is ignored, and no Google place or direction service is called.
        /// </summary>
        public static void Init(string apiKey) { }
    }

    public static class GmsDirection
    {
        public static void Init(string apiKey) { }
    }

    public class GmsDirectionResult
    {
        public string Status { get; set; }
    }
}
