/*
 * Wraps an adapter and adds at most one header row before its items and at most one footer row
 * after them. Position 0 is the header when present, the wrapped items follow shifted by the
 * header count, and the footer comes last. Two reserved view types mark the decor rows. For those
 * types, OnCreateViewHolder returns the holder given to AddHeader or AddFooter rather than
 * creating a new one. A DatasetObserver registered on the wrapped adapter re-posts its changes
 * with positions shifted by the header count.
 */
using Android.Support.V7.Widget;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;

namespace Zalvidor.Droid.GalviLor.AdapterViews
{
	public class DecorRecyclerViewAdapter : RecyclerView.Adapter
	{
		/// <summary>
		/// Reserved view types for decor rows; GetItemViewType throws if the wrapped adapter uses
		/// either of them.
		/// </summary>
		private const int DefaultHeaderType			= int.MinValue;
		private const int DefaultFooterType			= int.MinValue + 1;

	 	private RecyclerView.Adapter			_adaptee;
		private List<Holder>					_headers;
		private List<Holder>					_footers;

		public RecyclerView.Adapter Adaptee			=> _adaptee;
		public int HeaderCount						=> _headers.Count;
		public int FooterCount						=> _footers.Count;

        protected virtual int HeaderViewType		=> DefaultHeaderType;
        protected virtual int FooterViewType		=> DefaultFooterType;

		public DecorRecyclerViewAdapter(RecyclerView.Adapter adaptee)
		{
			_headers		= new List<Holder>();
			_footers		= new List<Holder>();

			_adaptee		= adaptee;
			_adaptee.RegisterAdapterDataObserver(new DatasetObserver(this));
		}

		#region RecyclerView.Adapter extended methods
			public override int ItemCount
			{
				get { return _adaptee.ItemCount + _headers.Count + _footers.Count; }
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				// Decor rows reuse the single stored holder instead of inflating a new view.
				if (viewType == HeaderViewType)
					return _headers[0];

				if (viewType == FooterViewType)
					return _footers[0];

				return _adaptee.OnCreateViewHolder(parent, viewType);
			}

			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
			{
				// Decor holders refresh themselves through Bind; all other rows go to the wrapped
				// adapter.
				int itemViewType = GetItemViewType(position);
				if (itemViewType == HeaderViewType || itemViewType == FooterViewType)
				{
					var header = holder as Holder;
					if (header != null)
						header.Bind();
				}
				else
				{
					_adaptee.OnBindViewHolder(holder, position - _headers.Count);	// we adapt all position to keep scrolling happy
				}
			}

			public override int GetItemViewType(int position)
			{
				int headerCount = _headers.Count;
				int adapteeItemCount = _adaptee.ItemCount;

				// Example with one header and three wrapped items: position 0 is the header,
				// positions 1–3 map to wrapped positions 0–2, and position 4 is the footer.
				if (position < headerCount) 
				{
					return HeaderViewType;
				} 
				else if (position >= headerCount + adapteeItemCount) 
				{
					return FooterViewType;
				}

				int adapteeItemViewType = _adaptee.GetItemViewType(position - headerCount);
				if (adapteeItemViewType == HeaderViewType || adapteeItemViewType == FooterViewType )
					throw new InvalidViewTypeException($"Item view types {HeaderViewType} and {FooterViewType} are reserved for headers and footers. "
													   + $"Override getHeaderViewType() and/or getFooterViewType() to supply different values.");
				
				return adapteeItemViewType;
			}
		#endregion

		#region DecorRecyclerViewAdapter Abstract Structs
			/// <summary>
			/// Construction injects the view's bound fields through Cheeseknife; Bind refreshes the
			/// shown content.
			/// </summary>
			public abstract class Holder : RecyclerView.ViewHolder
			{
				public abstract void Bind();
				public Holder(View view) : base(view)
				{
					Cheeseknife.Inject(this, view);
				}
			}

			public class DatasetObserver : CascadingRecyclerDatasetObserver
			{
				private readonly DecorRecyclerViewAdapter _adapter;

				public DatasetObserver(DecorRecyclerViewAdapter adapter)
					: base(adapter)
				{
					_adapter = adapter;
				}

				/// <summary>
				/// Read on each notification, so a header added after registration still shifts
				/// later updates.
				/// </summary>
				protected override int Offset => _adapter._headers.Count;
			}
		#endregion

		#region adder & rebinder
			public void AddHeader(Holder holder)
			{
				// Only one header is allowed, because OnCreateViewHolder returns _headers[0].
				if (_headers.Count > 0)
					throw new TooManyDecorViewsException("Only 1 header view supported");

				_headers.Add(holder);
			}

			public void AddFooter(Holder holder)
			{
				if (_footers.Count > 0)
					throw new TooManyDecorViewsException("Only 1 footer view supported");

				_footers.Add(holder);
			}

			/// <summary>
			/// Calls Bind on the held views directly, without notifying the RecyclerView.
			/// </summary>
			public void RebindHeaders()
			{
				foreach (var header in _headers)
					header.Bind();
			}

			public void RebindFooters()
			{
				foreach (var footer in _footers)
					footer.Bind();
			}
		#endregion
	}
}
