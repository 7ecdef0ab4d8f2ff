/*
 * Draws a short white label centered on a drawable resource and returns the result as PNG bytes.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using System;
using System.IO;

namespace Agent2GO.Droid
{
    public class ImageUtils
    {
        public static byte[] drawTextToBitmap(Context gContext, int gResId, string gText)
        {
            Resources resources = gContext.Resources;
            float scale = resources.DisplayMetrics.Density;
            Bitmap bitmap = BitmapFactory.DecodeResource(resources, gResId);

            Bitmap.Config bitmapConfig = bitmap.GetConfig();
            
            if (bitmapConfig == null)            
                bitmapConfig = Bitmap.Config.Argb8888;
            
            // Canvas needs a mutable bitmap and a decoded resource may not be one. A mutable copy
            // therefore replaces it, and the decoded original is disposed.
            using (Bitmap decoded = bitmap)
                bitmap = decoded.Copy(bitmapConfig, true);

            using (Canvas canvas = new Canvas(bitmap))
            {
                using (Paint paint = new Paint(PaintFlags.AntiAlias))
                {
                    paint.Color = Color.White;
                    // The size scales with screen density, so at density 2.0 the text size is 15.6
                    // pixels.
                    paint.TextSize = 7.8f * scale;

                    string text = gText.Trim();
                    // Labels longer than 12 characters keep 11 and get a '.', so "ABCDEFGHIJKLM"
                    // becomes "ABCDEFGHIJK.".
                    if (text.Length > 12)
                        text = text.Substring(0, 11) + ".";

                    Rect bounds = new Rect();
                    paint.GetTextBounds(text, 0, text.Length, bounds);
                    int x = (bitmap.Width - bounds.Width()) / 2;
                    // x centers the text width, so a 100-px bitmap with 40-px text gives x = 30. y
                    // is the baseline, set about half the text height below the middle.
                    int y = (bitmap.Height + (bounds.Height() - 1)) / 2;

                    canvas.DrawText(text, x, y, paint);
                }
            }

            byte[] data;
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                data = stream.ToArray();
            }

            bitmap.Dispose();
            bitmap = null;

            return data;
        }
    }
}
