/*
 * A LinearLayout that shifts its content while pressed by adding stored pixel offsets to its
 * padding when the pressed state turns on and subtracting them when it turns off. A flag records
 * whether the offsets are currently added, so padding changes once per transition. Replacing the
 * offsets first removes any that are applied, and the dp setters convert to pixels and delegate to
 * the pixel setters.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using Zalvidor.Droid.Utils;

namespace Zalvidor.Droid.Views
{
    public class PressedOffsetLinearLayout : LinearLayout
    {
        private int _offsetLeftpPx;
        private int _offsetTopPx;
        private int _offsetRightPx;
        private int _offsetBottomPx;

        /// <summary>
        /// True while the offsets are added to the padding; it keeps each addition paired with
        /// exactly one subtraction.
        /// </summary>
        private bool _isOffsetApplied;

        public PressedOffsetLinearLayout(Context context) : base(context)
        {
        }

        public PressedOffsetLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        { 
        }

        protected PressedOffsetLinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        { 
        }

        public PressedOffsetLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        { 
        }

        public PressedOffsetLinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        { 
        }

        /// <summary>
        /// With all four offsets zero, pressing changes no padding.
        /// </summary>
        private bool HasOffset => _offsetLeftpPx != 0 || _offsetTopPx != 0 || _offsetRightPx != 0 || _offsetBottomPx != 0;

        protected override void DispatchSetPressed(bool pressed)
        {
            base.DispatchSetPressed(pressed);

            // Returns when the pressed state matches the flag, so a repeated pressed=true dispatch
            // does not add the offsets twice.
            if (!HasOffset || _isOffsetApplied == pressed)
            {
                return;
            }

            if (pressed)
            {
                _isOffsetApplied = true;
                SetPadding(PaddingLeft + _offsetLeftpPx, PaddingTop + _offsetTopPx, 
                    PaddingRight + _offsetRightPx, PaddingBottom + _offsetBottomPx);
            }
            else
            {
                _isOffsetApplied = false;
                // Subtracts the same stored values that the press added.
                SetPadding(PaddingLeft - _offsetLeftpPx, PaddingTop - _offsetTopPx,
                    PaddingRight - _offsetRightPx, PaddingBottom - _offsetBottomPx);
            }
        }

        public void SetOffsetsDp(int offsetHorizontalDp, int offsetVerticalDp)
        {
            SetOffsetsPx(ViewUtils.DpToPxInt(offsetHorizontalDp), ViewUtils.DpToPxInt(offsetVerticalDp));
        }

        public void SetOffsetsDp(int offsetLeftDp, int offsetTopDp, int offsetRightDp, int offsetBottomDp)
        {
            SetOffsetsPx(ViewUtils.DpToPxInt(offsetLeftDp), ViewUtils.DpToPxInt(offsetTopDp), 
                ViewUtils.DpToPxInt(offsetRightDp), ViewUtils.DpToPxInt(offsetBottomDp));
        }

        public void SetOffsetsPx(int offsetHorizontalPx, int offsetVerticalPx)
        {
            // Right and bottom get the opposite sign: a horizontal offset of 4 gives left +4 and
            // right -4, so content moves 4px right while total horizontal padding stays the same.
            SetOffsetsPx(offsetHorizontalPx, offsetVerticalPx, -offsetHorizontalPx, -offsetVerticalPx);
        }

        /// <summary>
        /// This stores the values, after taking an offset applied by a press off the padding. Padding
        /// changes on the next press.
        /// </summary>
        public void SetOffsetsPx(int offsetLeftPx, int offsetTopPx, int offsetRightPx, int offsetBottomPx)
        {
            // Uses the old values to undo an applied offset before they are overwritten; otherwise
            // the release would subtract the new values instead.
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
