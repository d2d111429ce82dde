/*
 * Accumulates vertical scroll distance from a RecyclerView and passes the running total and the
 * latest delta to OnScrollPositionChanged.
 */
using System;
using Android.Support.V7.Widget;

namespace Zalvidor.Droid.Fragments
{
    public class TimelineScrollListener : RecyclerView.OnScrollListener
    {
        int positionY;

        public Action<int, int> OnScrollPositionChanged;

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            // The total is the sum of all dy since creation or the last Reset, so it drifts from
            // the true offset if scrolling happens while no listener is attached.
            positionY += dy;
            if (OnScrollPositionChanged != null)
            {
                OnScrollPositionChanged(positionY, dy);
            }
        }

        public void Reset()
        {
            positionY = 0;
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);
        }
    }
}
