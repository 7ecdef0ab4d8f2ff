// Stand-ins for Xam.Plugin.Geolocator and Xam.Plugin.Media (not served by any registry here).
// The position comes from the setting GEOLOCATOR_POSITION ("latitude,longitude") on this machine;
// a photo is picked from the file named by the setting MEDIA_PICK_FILE; there is no camera.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;
using Plugin.Media.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public Position Position { get; }
        public PositionEventArgs(Position position) { Position = position; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsListening { get; }
        event EventHandler<PositionEventArgs> PositionChanged;
        Task<bool> StartListeningAsync(int minTime, double minDistance, bool includeHeading = false);
        Task<bool> StopListeningAsync();
    }
}

namespace Plugin.Geolocator
{
    public class GeolocatorImplementation : IGeolocator
    {
        Timer timer;
        public double DesiredAccuracy { get; set; }
        public bool IsListening => timer != null;
        public event EventHandler<PositionEventArgs> PositionChanged;

        public static Position ReadPosition()
        {
            var parts = (Environment.GetEnvironmentVariable("GEOLOCATOR_POSITION") ?? "").Split(',');
            if (parts.Length != 2)
                return null;
            return new Position
            {
                Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture),
                Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture),
                Timestamp = DateTimeOffset.Now
            };
        }

        /// <summary>
        /// minDistance, includeHeading and DesiredAccuracy are ignored here. The timer fires at
        /// once and then every minTime seconds, at least one, and raises PositionChanged only while
        /// GEOLOCATOR_POSITION holds two numbers; the plugin reports fixes from the device's
        /// location providers instead.
        /// </summary>
        public Task<bool> StartListeningAsync(int minTime, double minDistance, bool includeHeading = false)
        {
            if (timer == null)
                timer = new Timer(_ =>
                {
                    var position = ReadPosition();
                    if (position != null)
                        PositionChanged?.Invoke(this, new PositionEventArgs(position));
                }, null, 0, Math.Max(minTime, 1) * 1000);
            return Task.FromResult(true);
        }

        public Task<bool> StopListeningAsync()
        {
            timer?.Dispose();
            timer = null;
            return Task.FromResult(true);
        }
    }

    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new GeolocatorImplementation();
    }
}

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
    }

    public class MediaFile : IDisposable
    {
        public string Path { get; }
        public MediaFile(string path) { Path = path; }
        public Stream GetStream() => File.OpenRead(Path);
        public void Dispose() { }
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<bool> Initialize();
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync();
    }
}

namespace Plugin.Media
{
    public class MediaImplementation : IMedia
    {
        public bool IsCameraAvailable => false;
        public bool IsTakePhotoSupported => false;
        public bool IsPickPhotoSupported => true;
        public Task<bool> Initialize() => Task.FromResult(true);
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult<MediaFile>(null);

        /// <summary>
        /// No picker is shown here: an unset or missing MEDIA_PICK_FILE gives null, as a cancelled
        /// pick does in the plugin.
        /// </summary>
        public Task<MediaFile> PickPhotoAsync()
        {
            var path = Environment.GetEnvironmentVariable("MEDIA_PICK_FILE");
            return Task.FromResult(File.Exists(path) ? new MediaFile(path) : null);
        }
    }

    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }
}
