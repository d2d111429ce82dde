using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace GalviLor.Droid.Fonts
{
	/// <summary>
	/// A TextView in the app's default font (see TypefaceManager).
	/// </summary>
	public class FontTextView : TextView
	{
		public FontTextView(Context context) : base(context)
		{
			ApplyFont();
		}

		public FontTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			ApplyFont();
		}

		public FontTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		void ApplyFont()
		{
			// The layout editor has no app services, so it keeps the system font.
			if (!IsInEditMode)
			{
				Typeface = global::GalviLor.ServiceLocator.ServiceLocator.Locate<TypefaceManager>().DefaultTypeface;
			}
		}
	}
}
