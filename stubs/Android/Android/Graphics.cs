// Stand-in for Android.Graphics and Android.Content.Res of Mono.Android: bitmaps are drawn with
// System.Drawing (libgdiplus under Mono); drawable resources are the PNG files that the app's
// Resources/drawable folder ships next to its assembly.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SD = System.Drawing;

namespace Android.Content.Res
{
    public class DisplayMetrics
    {
        public float Density { get; set; } = 2f;
    }

    public class Resources : Java.Lang.Object
    {
        public static readonly Resources System = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        // The name of a resource id, from the app's generated Resource class.
        public string GetResourceEntryName(int id) => EntryName(id, "Drawable");

        // A string resource from the app's Resources/values/strings.xml.
        public string GetString(int resId)
        {
            var name = EntryName(resId, "String");
            var strings = global::System.Xml.Linq.XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "values", "strings.xml"));
            return strings.Root.Elements("string").First(e => (string)e.Attribute("name") == name).Value;
        }

        static string EntryName(int id, string kind)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types.Where(t => t.Name == kind && t.DeclaringType?.Name == "Resource" && t.Assembly != typeof(Resources).Assembly))
                {
                    var field = type.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id);
                    if (field != null)
                        return field.Name;
                }
            }
            throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        public Stream OpenDrawable(int id) =>
            File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "drawable", GetResourceEntryName(id) + ".png"));

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }
}

namespace Android.Graphics
{
    public struct Color
    {
        public int Argb;
        public Color(int argb) { Argb = argb; }
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);
        internal SD.Color ToDrawing() => SD.Color.FromArgb(Argb);
    }

    public class Rect
    {
        public int Left, Top, Right, Bottom;
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }

    public class Bitmap : Java.Lang.Object
    {
        internal SD.Bitmap Image;
        readonly Config config;

        internal Bitmap(SD.Bitmap image, Config config) { Image = image; this.config = config; }

        public int Width => Image.Width;
        public int Height => Image.Height;

        public Config GetConfig() => config;

        /// <summary>
        /// Ignores isMutable; the copy can always be drawn on, where Android returns an immutable
        /// bitmap for false.
        /// </summary>
        public Bitmap Copy(Config config, bool isMutable) =>
            new Bitmap(Image.Clone(new SD.Rectangle(0, 0, Width, Height), SD.Imaging.PixelFormat.Format32bppArgb), config);

        /// <summary>
        /// Ignores format and quality: the output is always PNG, where Android encodes JPEG or WEBP
        /// when asked.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            Image.Save(stream, SD.Imaging.ImageFormat.Png);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            Image?.Dispose();
            Image = null;
            base.Dispose(disposing);
        }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();
        }

        public enum CompressFormat { Jpeg, Png, Webp }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Content.Res.Resources resources, int id)
        {
            using (var stream = resources.OpenDrawable(id))
                return new Bitmap(new SD.Bitmap(stream), Bitmap.Config.Argb8888);
        }
    }

    [Flags]
    public enum PaintFlags { AntiAlias = 1 }

    public class Paint : Java.Lang.Object
    {
        public Paint(PaintFlags flags) { }
        public Color Color { get; set; }
        public float TextSize { get; set; } = 12f;

        // libgdiplus's text measuring and drawing are not thread-safe, as Android's are: one at a time.
        internal static readonly object TextLock = new object();

        internal SD.Font Font() => new SD.Font(SD.FontFamily.GenericSansSerif, TextSize, SD.GraphicsUnit.Pixel);

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            lock (TextLock)
            using (var image = new SD.Bitmap(1, 1))
            using (var graphics = SD.Graphics.FromImage(image))
            using (var font = Font())
            {
                var size = graphics.MeasureString(text.Substring(start, end - start), font);
                bounds.Left = 0;
                // MeasureString gives a padded line box, not Android's tight glyph bounds. Here
                // Top is minus the whole line height and Bottom is always 0, even for descenders.
                bounds.Top = -(int)Math.Ceiling(size.Height);
                bounds.Right = (int)Math.Ceiling(size.Width);
                bounds.Bottom = 0;
            }
        }
    }

    public class Canvas : Java.Lang.Object
    {
        readonly SD.Graphics graphics;

        public Canvas(Bitmap bitmap) { graphics = SD.Graphics.FromImage(bitmap.Image); }

        // y is the text's baseline, as on Android.
        public void DrawText(string text, float x, float y, Paint paint)
        {
            lock (Paint.TextLock)
            using (var font = paint.Font())
            using (var brush = new SD.SolidBrush(paint.Color.ToDrawing()))
                graphics.DrawString(text, font, brush, x, y - font.GetHeight());
        }

        protected override void Dispose(bool disposing)
        {
            graphics.Dispose();
            base.Dispose(disposing);
        }
    }
}
