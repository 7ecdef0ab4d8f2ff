// Stand-in for Xamarin.Forms.Maps (not served by any registry here): positions, distances, spans and
// a map view that draws nothing.
using System;
using Xamarin.Forms;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public double Latitude { get; }
        public double Longitude { get; }
        public Position(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
    }

    public struct Distance
    {
        const double EarthRadiusMeters = 6371000;
        public double Meters { get; }
        public double Kilometers => Meters / 1000;
        public Distance(double meters) { Meters = meters; }
        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * 1000);

        public static Distance BetweenPositions(Position a, Position b)
        {
            double rad = Math.PI / 180, dLat = (b.Latitude - a.Latitude) * rad, dLng = (b.Longitude - a.Longitude) * rad;
            double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(a.Latitude * rad) * Math.Cos(b.Latitude * rad) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return new Distance(2 * EarthRadiusMeters * Math.Asin(Math.Min(1, Math.Sqrt(h))));
        }
    }

    public class MapSpan
    {
        public Position Center { get; }
        public Distance Radius { get; }
        MapSpan(Position center, Distance radius) { Center = center; Radius = radius; }
        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan(center, radius);
    }

    public class Map : View
    {
        public Map(MapSpan region) { VisibleRegion = region; }
        public bool IsShowingUser { get; set; }
        public MapSpan VisibleRegion { get; private set; }
        /// <summary>
        /// VisibleRegion follows at once here; in Xamarin.Forms the renderer sets it once the
        /// native map has moved.
        /// </summary>
        public void MoveToRegion(MapSpan region) { VisibleRegion = region; }
    }
}
