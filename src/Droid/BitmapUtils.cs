/*
 * Scales a bitmap to fit a size by size square, keeping its aspect ratio and centring it on a
 * transparent background.
 */
using Android.Graphics;

namespace Zalvidor.Droid
{
	public static class BitmapUtils
	{
		public static Bitmap CreateSquaredBitmap(Bitmap srcBmp, int size)
        {
            // Compute the scale ratio
            float maxDimension = System.Math.Max(srcBmp.Width, srcBmp.Height);
            // Example: a 200x100 source with size 100 gives scale 0.5, so it is scaled to 100x50
            // and drawn at (0, 25).
            var scale = size / maxDimension;

            // Scale the bitmap
            var scaledWidth = (int)(srcBmp.Width * scale);
            var scaledHeight = (int)(srcBmp.Height * scale);
            var scaledBmp = Bitmap.CreateScaledBitmap(srcBmp, scaledWidth, scaledHeight, false);

            // Center within a square
            var squaredBmp = Bitmap.CreateBitmap(size, size, srcBmp.GetConfig());
            var canvas = new Canvas(squaredBmp);
            canvas.DrawColor(Color.Transparent);
            canvas.DrawBitmap(scaledBmp, (size - scaledWidth) / 2, (size - scaledHeight) / 2, null);

            // CreateScaledBitmap can return the source itself when the size does not change, and
            // the caller's bitmap must not be recycled.
            if (scaledBmp != srcBmp) scaledBmp.Recycle();

            return squaredBmp;
        }
    }
}
