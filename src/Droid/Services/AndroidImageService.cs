using Android.Graphics;
using Zalvidor.Services;
using System;
using System.IO;

namespace Zalvidor.Droid.Services
{
	public class AndroidImageService: IImageService
    {
        public AndroidImageService()
		{
		}

		/// <summary>
		/// Only the header is read and no pixels are allocated. If the file cannot be decoded, both
		/// sizes come back as -1.
		/// </summary>
		public void GetImageSize(string path, out int width, out int height)
		{
			var options = new BitmapFactory.Options();
			options.InJustDecodeBounds = true;
			BitmapFactory.DecodeFile(path, options);

			width = options.OutWidth;
			height = options.OutHeight;
		}

		public void ResizeImage(string inputPath, string outputPath, int width, int height, ImageResizeMode mode, float quality)
		{
			if(inputPath == null)
				throw new ArgumentNullException("inputPath");

			if(outputPath == null)
				throw new ArgumentNullException("outputPath");

			if(width <= 0)
				throw new ArgumentException("Width must be a postive integer", "width");

			if(height <= 0)
				throw new ArgumentException("Height must be a postive integer", "height");

			int sourceWidth;
			int sourceHeight;
			GetImageSize(inputPath, out sourceWidth, out sourceHeight);

			// Calculate scale sizes
			double cropWidthScale;
			double cropHeightScale;
			double scaleWidth;
			double scaleHeight;

			// Fit scales each axis on its own, so the aspect ratio may change.
			if(mode == ImageResizeMode.Fit)
			{
				cropWidthScale = 1.0;
				cropHeightScale = 1.0;
				scaleWidth = ((double)width) / sourceWidth;
				scaleHeight = ((double)height) / sourceHeight;
			}
			else if(mode == ImageResizeMode.Crop)
			{
				// Crop keeps the centred region that matches the target ratio. For example,
				// 4000x3000 to 1000x1000: cropWidthScale is 0.75, scale is 1/3, and the result is
				// 1000x1000.
				double sourceRatio = ((double)sourceWidth) / sourceHeight;
				double targetRatio = ((double)width) / height;
				if(sourceRatio > targetRatio)
				{
					cropWidthScale = targetRatio / sourceRatio;
					cropHeightScale = 1.0;
					scaleWidth = scaleHeight = ((double)height) / sourceHeight;
				}
				else
				{
					cropWidthScale = 1.0;
					cropHeightScale = sourceRatio / targetRatio;
					scaleWidth = scaleHeight = ((double)width) / sourceWidth;
				}
			}
			else if(mode == ImageResizeMode.Max)
			{
				// Max never enlarges. For example, 4000x3000 into 1000x1000 scales by 0.25 to give
				// 1000x750.
				cropWidthScale = 1.0;
				cropHeightScale = 1.0;
				if(width >= sourceWidth && height >= sourceHeight)
				{
					scaleWidth = scaleHeight = 1.0;
				}
				else
				{
					double sourceRatio = ((double)sourceWidth) / sourceHeight;
					double targetRatio = ((double)width) / height;
					if(sourceRatio > targetRatio)
					{
						scaleWidth = scaleHeight = ((double)width) / sourceWidth;
					}
					else
					{
						scaleWidth = scaleHeight = ((double)height) / sourceHeight;
					}
				}
			}
			else
			{
				throw new ArgumentException("Invalid mode", "mode");
			}

			// The centred crop offset as a fraction of width. A 0.75 crop gives an offset of
			// 0.125, which is 500 px on 4000.
			double cropOffsetHScale = (1 - cropWidthScale) * 0.5;
			double cropOffsetVScale = (1 - cropHeightScale) * 0.5;

			int scaledWidth = (int)Java.Lang.Math.Round(sourceWidth * scaleWidth);
			int scaledHeight = (int)Java.Lang.Math.Round(sourceHeight * scaleHeight);

			// Calculate scale factor for in sample size to use.
			// It's important to do this this way, i.e. calculate the sample size and apply it to the scale
			// sizes, instead of letting the decoder scale (same reason: off by one errors). The problem is
			// that it removes that last bit of detail gained from the previous in-sample size scaling.
			int sampleShift = 0;
			// This picks the largest power-of-two reduction that stays at or above the scaled
			// size. For example, 4000x3000 to 1333x1000 gives a shift of 1 and a decoded size of
			// 2000x1500.
			while(sourceWidth >> (sampleShift + 1) >= scaledWidth && sourceHeight >> (sampleShift + 1) >= scaledHeight)
			{
				++sampleShift;
			}

			if(sampleShift > 0)
			{
				// The matrix scale now applies to the smaller decoded bitmap. With a shift of 1,
				// 1/3 becomes 2/3.
				scaleWidth *= 1 << sampleShift;
				scaleHeight *= 1 << sampleShift;
			}

			var options = new BitmapFactory.Options();
			// Turning off density scaling makes the decoded size depend only on InSampleSize.
			options.InDensity = 0;
			options.InTargetDensity = 0;
			options.InScaled = false;
			options.InSampleSize = 1 << sampleShift;

			Bitmap sourceBitmap = BitmapFactory.DecodeFile(inputPath, options);

			// Create matrix to preform scaling and rotation
			Matrix matrix = new Matrix();
			matrix.PostScale((float)scaleWidth, (float)scaleHeight);

			// Find rotation
			float degreesRotate = 0.0f;

			// Determine orientation from EXIF
			Android.Media.Orientation sourceOrientation = Android.Media.Orientation.Undefined;
			try
			{
				// A missing or unreadable EXIF tag leaves the orientation undefined, and no
				// rotation is applied.
				sourceOrientation = (Android.Media.Orientation)new Android.Media.ExifInterface(inputPath).GetAttributeInt(Android.Media.ExifInterface.TagOrientation, (int)Android.Media.Orientation.Undefined);
			}
			catch(Exception)
			{
			}

			// Only the pure rotations are handled. Mirrored orientations are written unrotated.
			switch(sourceOrientation)
			{
				case Android.Media.Orientation.Rotate90: degreesRotate = 90f; break;
				case Android.Media.Orientation.Rotate180: degreesRotate = 180f; break;
				case Android.Media.Orientation.Rotate270: degreesRotate = 270f; break;
			}

			if(degreesRotate != 0f)
			{
				// Rotate the crop distance
				matrix.PostRotate(degreesRotate,
					(float)(cropWidthScale * sourceBitmap.Width * 0.5),
					(float)(cropHeightScale * sourceBitmap.Height * 0.5));
			}			

			// The crop fractions are applied to the decoded bitmap's own size, so they still hold
			// after sampling.
			Bitmap targetBitmap = Bitmap.CreateBitmap(sourceBitmap,
				(int)Java.Lang.Math.Round(cropOffsetHScale * sourceBitmap.Width),
				(int)Java.Lang.Math.Round(cropOffsetVScale * sourceBitmap.Height),
				(int)Java.Lang.Math.Round(cropWidthScale * sourceBitmap.Width),
				(int)Java.Lang.Math.Round(cropHeightScale * sourceBitmap.Height),
				matrix, true);

			// CreateBitmap returns the source itself when there is nothing to crop, scale or
			// rotate, and that bitmap must not be recycled before it is written.
			if (targetBitmap != sourceBitmap) sourceBitmap.Recycle();

			// Save the resulting image as JPEG
			using(var fs = File.Create(outputPath))
			{
				// quality runs from 0 to 1, and 0.85 becomes 85.
				targetBitmap.Compress(Bitmap.CompressFormat.Jpeg, (int)Math.Round(quality * 100, MidpointRounding.AwayFromZero), fs); //writes to disk
				targetBitmap.Recycle();
			}
		}
	}
}
