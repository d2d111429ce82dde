/*
 * Draws an image view with rounded corners of a fixed 6 dp radius. On Lollipop and later, an
 * outline provider clips the view to a rounded rectangle. OnDraw also masks the image in an
 * offscreen layer with a matching rounded-rectangle path, which is rebuilt only when the canvas
 * size changes.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Build = Android.OS.Build;

namespace Zalvidor.Droid.Views
{
	public class RoundedCornersImageView : AppCompatImageView
	{
		private RectF _bounds;
		private Path _path;
		private Paint _paint;
		private int _cornerRadius;

		public RoundedCornersImageView(Context context) : base(context)
		{
			Init(context, null, 0, 0);
		}

		public RoundedCornersImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(context, attrs, 0, 0);
		}

		public RoundedCornersImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(context, attrs, defStyleAttr, 0);
		}

		private void Init(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
		{
			_bounds = new RectF(0, 0, 0, 0);
			_path = new Path();
			_paint = new Paint(PaintFlags.AntiAlias);
			_paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.DstIn));

			// The 6 dp radius is converted to pixels and truncated, so it is 9 px at density 1.5
			// and 12 px at 2.0; the same value feeds both the outline and the drawn path.
			_cornerRadius = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 6, Context.Resources.DisplayMetrics);

			if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
			{
				OutlineProvider = new RoundedCornersOutlineProvider(_cornerRadius);
				ClipToOutline = true;
			}
		}

		protected override void OnDraw(Canvas canvas)
		{
			if (!IsInEditMode)
			{
				if (canvas.Width != (int)_bounds.Right || canvas.Height != (int)_bounds.Bottom || _path == null)
				{
					// Update the clip bounds and path
					_bounds.Right = canvas.Width;
					_bounds.Bottom = canvas.Height;
					_path.Reset();
					// Because of the DstIn paint, drawing this path keeps only the image pixels
					// inside the rounded rectangle.
					_path.AddRoundRect(_bounds, _cornerRadius, _cornerRadius, Path.Direction.Ccw);
				}

				int saveCount = canvas.SaveLayer(_bounds, null, SaveFlags.All);
				base.OnDraw(canvas);

				canvas.DrawPath(_path, _paint);
				canvas.RestoreToCount(saveCount);
			}
			else
			{
				base.OnDraw(canvas);
			}
		}
	}

	internal class RoundedCornersOutlineProvider : ViewOutlineProvider
	{
		private int _cornerRadius;

		internal RoundedCornersOutlineProvider(int cornerRadius)
		{
			_cornerRadius = cornerRadius;
		}

		public override void GetOutline(View view, Outline outline)
		{
			// The outline spans the whole view at its current size, using the pixel radius passed
			// in by the image view.
			outline.SetRoundRect(0, 0, view.Width, view.Height, _cornerRadius);
		}
	}
}
