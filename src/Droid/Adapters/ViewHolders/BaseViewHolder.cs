/*
 * A ViewHolder base that has Cheeseknife bind a subclass's injected views and click handlers to
 * the given view on construction.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Com.Lilarcor.Cheeseknife;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class BaseViewHolder : RecyclerView.ViewHolder
    {
        public BaseViewHolder(View view)
            : base(view)
        {
            Cheeseknife.Inject(this, view);
        }
    }
}
