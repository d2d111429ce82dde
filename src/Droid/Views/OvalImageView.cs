/*
 * Draws an image view cropped to an ellipse that fills the view. On Lollipop and later, an outline
 * provider also clips the view to the same oval. In every case, OnDraw renders the image into an
 * offscreen layer and masks it with an oval path, which is rebuilt only when the canvas size
 * changes.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Build = Android.OS.Build;

namespace Zalvidor.Droid.Views
{
	public class OvalImageView : AppCompatImageView
	{
		private RectF _bounds;
		private Path _path;
		private Paint _paint;

		public OvalImageView(Context context) : base(context)
		{
			Init(context, null, 0, 0);
		}

		public OvalImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Init(context, attrs, 0, 0);
		}

		public OvalImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			Init(context, attrs, defStyleAttr, 0);
		}

		private void Init(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
		{
			_bounds = new RectF(0, 0, 0, 0);
			_path = new Path();
			_paint = new Paint(PaintFlags.AntiAlias);
			// DstIn keeps the layer's existing pixels only where the drawn path is opaque, so
			// everything outside the oval is erased.
			_paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.DstIn));

			if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
			{
				OutlineProvider = new OvalOutlineProvider();
				ClipToOutline = true;
			}
		}

		protected override void OnDraw(Canvas canvas)
		{
			if (!IsInEditMode)
			{
				// The bounds start at zero size, so the first non-empty draw builds the path; a
				// 200x100 canvas yields an ellipse 200 wide and 100 tall.
				if (canvas.Width != (int)_bounds.Right || canvas.Height != (int)_bounds.Bottom || _path == null)
				{
					// Update the clip bounds and path
					_bounds.Right = canvas.Width;
					_bounds.Bottom = canvas.Height;
					_path.Reset();
					_path.AddOval(_bounds, Path.Direction.Ccw);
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

	internal class OvalOutlineProvider : ViewOutlineProvider
	{
		public override void GetOutline(View view, Outline outline)
		{
			outline.SetOval(0, 0, view.Width, view.Height);
		}
	}
}
