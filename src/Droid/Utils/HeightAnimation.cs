/*
 * Animates a view's layout height from a start value to a target value over a set duration on an
 * accelerate-decelerate curve, and can land on a separate final height once the animation
 * completes.
 */
using Android.Views;
using Android.Views.Animations;

namespace Zalvidor.Droid.Utils
{
	public class HeightAnimation : Animation
    {
        private readonly View _view;
        private readonly int _fromHeight;
        private readonly int _toHeight;
        private readonly int _finalHeight;

        public HeightAnimation(View view, int fromHeight, int toHeight, long duration)
            : this(view, fromHeight, toHeight, toHeight, duration)
        {
        }

        public HeightAnimation(View view, int fromHeight, int toHeight, int finalHeight, long duration)
        {
            _view = view;
            _fromHeight = fromHeight;
            _toHeight = toHeight;
            _finalHeight = finalHeight;
            Duration = duration;
            Interpolator = new AccelerateDecelerateInterpolator();
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            int height;

            // On the last frame the height snaps to the final value, which the shorter constructor
            // sets equal to the target; before that, going from 0 to 200 at time 0.5 gives 100.
            if (interpolatedTime >= 1f)
            {
                height = _finalHeight;
            }
            else
            {
                height = _fromHeight + (int)((_toHeight - _fromHeight) * interpolatedTime);
            }

            _view.LayoutParameters.Height = height;
            _view.RequestLayout();
        }

        public override bool WillChangeBounds() => true;
    }
}
