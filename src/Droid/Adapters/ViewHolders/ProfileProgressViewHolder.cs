/*
 * Holder for a profile progress row. It only hands its view to the base class, and Bind leaves the
 * layout as inflated.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Zalvidor.Droid.Adapters.ViewHolders;
using Com.Lilarcor.Cheeseknife;


using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.Droid.GalviLor.AdapterViews;

namespace Zalvidor.Droid.Adapters.ViewHolders
{
    public class ProfileProgressViewHolder : BaseViewHolder
	{
		public ProfileProgressViewHolder( View v ) : base(v)
		{
		}

		public void Bind()
		{
		}
    }
}
