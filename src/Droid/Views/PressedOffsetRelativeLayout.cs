/*
 * A RelativeLayout that, while pressed, shifts its padding by stored offsets so its content
 * appears to move, and takes the shift back on release. DispatchSetPressed applies or removes the
 * offsets, and _isOffsetApplied tracks whether they are in the padding now, so each shift is added
 * at most once and removed with the same values. The SetOffsets* methods convert or expand their
 * arguments and then replace the stored offsets.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Zalvidor.Droid.Views
{
    public class PressedOffsetRelativeLayout : RelativeLayout
    {
        private int _offsetLeftpPx;
        private int _offsetTopPx;
        private int _offsetRightPx;
        private int _offsetBottomPx;

        /// <summary>
        /// True while the offsets are added to the current padding. Removal depends on this to
        /// subtract exactly what was added.
        /// </summary>
        private bool _isOffsetApplied = false;

		public PressedOffsetRelativeLayout (Context context) : base (context)
		{
		}

		public PressedOffsetRelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected PressedOffsetRelativeLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public PressedOffsetRelativeLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
		}

		public PressedOffsetRelativeLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes)
		{
		}

        /// <summary>
        /// With all offsets zero, presses leave the padding unchanged.
        /// </summary>
        private bool HasOffset => _offsetLeftpPx != 0 || _offsetTopPx != 0 || _offsetRightPx != 0 || _offsetBottomPx != 0;

		protected override void DispatchSetPressed(bool pressed)
        {
            base.DispatchSetPressed(pressed);

            // Returns early when the pressed state already matches the applied state, so repeated
            // press events do not add the offsets twice.
            if (!HasOffset || _isOffsetApplied == pressed)
            {
                return;
            }
            if (pressed)
            {
                _isOffsetApplied = true;
                SetPadding(
                    PaddingLeft + _offsetLeftpPx,
                    PaddingTop + _offsetTopPx,
                    PaddingRight + _offsetRightPx,
                    PaddingBottom + _offsetBottomPx
                );
            }
            else
            {
                _isOffsetApplied = false;
                SetPadding(
                    PaddingLeft - _offsetLeftpPx,
                    PaddingTop - _offsetTopPx,
                    PaddingRight - _offsetRightPx,
                    PaddingBottom - _offsetBottomPx
                );
            }
        }

        public void SetOffsetsDp(int offsetHorizontalDp, int offsetVerticalDp) => SetOffsetsPx(Utils.ViewUtils.DpToPxInt(offsetHorizontalDp), Utils.ViewUtils.DpToPxInt(offsetVerticalDp));
        public void SetOffsetsDp(int offsetLeftDp, int offsetTopDp, int offsetRightDp, int offsetBottomDp) => SetOffsetsPx(
            Utils.ViewUtils.DpToPxInt(offsetLeftDp),
            Utils.ViewUtils.DpToPxInt(offsetTopDp),
            Utils.ViewUtils.DpToPxInt(offsetRightDp),
            Utils.ViewUtils.DpToPxInt(offsetBottomDp)
        );
		/// <summary>
		/// The right and bottom offsets are the negatives of left and top, so content moves without
		/// shrinking. For example, a horizontal offset of 4 gives left +4 and right -4, and the
		/// content shifts 4 px right.
		/// </summary>
		public void SetOffsetsPx(int offsetHorizontalPx, int offsetVerticalPx) => SetOffsetsPx(offsetHorizontalPx, offsetVerticalPx, -offsetHorizontalPx, -offsetVerticalPx);
		/// <summary>
		/// Takes an offset applied by a press off the padding, then stores the offsets. They take
		/// effect on the next press.
		/// </summary>
		public void SetOffsetsPx(int offsetLeftPx, int offsetTopPx, int offsetRightPx, int offsetBottomPx)
		{
            // An applied offset is removed with the old values before they are replaced. Otherwise
            // the later release would subtract the new values and leave the padding wrong.
            if (_isOffsetApplied)
            {
                _isOffsetApplied = false;
                SetPadding(PaddingLeft - _offsetLeftpPx, PaddingTop - _offsetTopPx,
                    PaddingRight - _offsetRightPx, PaddingBottom - _offsetBottomPx);
            }
            _offsetLeftpPx = offsetLeftPx;
            _offsetTopPx = offsetTopPx;
            _offsetRightPx = offsetRightPx;
            _offsetBottomPx = offsetBottomPx;
        }
    }
}
