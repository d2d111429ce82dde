/*
 * Shows the subscription store: a carousel on top and a list of subscriptions to buy, framed by a
 * header and a restore link. When the view is created it fetches the product list from the web
 * API, keeps the Android entries, asks the hosting StoreActivity's billing query for those IDs,
 * and lists only the products found in both, sorted by Order. Tapping a product stores it on the
 * activity and opens a TransactionFragment; tapping the restore link restores purchases and closes
 * the activity if any were found. The nested adapter and two view holders build the rows and send
 * clicks back to the fragment's private handlers.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Utils;
using Zalvidor.Droid.Views;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Util;
using Zalvidor.WebApi;
using System;
using System.Collections.Generic;
using static Zalvidor.Droid.Views.SubscriptionCarouselView;

namespace Zalvidor.Droid.Fragments
{
    public class StoreFragment : BaseToolbarFragment
    {
        /// <summary>
        /// Bundle key for the carousel's starting page; NewInstance leaves it out when no page is
        /// given.
        /// </summary>
        private const string DefaultPageArg = "DefaultPage";

        [InjectView(Resource.Id.carousel_container)]
        private FrameLayout _carouselContainer;
        /// <summary>
        /// Created in code and added to _carouselContainer in OnCreateView, unlike the injected
        /// fields.
        /// </summary>
        private SubscriptionCarouselView _carouselView;

        [InjectView(Resource.Id.recyclerView)]
        private RecyclerView _recyclerView;

        [InjectView(Resource.Id.busy_label)]
        private TextView _busyLabel;

        private SubscriptionProductAdapter _adapter;

        /// <summary>
        /// The page goes into the arguments as its int value, since a Bundle holds ints, and
        /// OnCreateView casts it back to Page; arguments stay with the fragment if Android
        /// re-creates it.
        /// </summary>
        public static StoreFragment NewInstance(Page? defaultPage = null)
        {
            StoreFragment f = new StoreFragment();
            Bundle args = new Bundle();
            if (defaultPage.HasValue)
            { 
                args.PutInt(DefaultPageArg, (int)defaultPage.Value);
            }
            f.Arguments = args;
            return f;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            // A carousel is built for each new view and gets the requested page only when the
            // arguments hold one.
            _carouselView = SubscriptionCarouselView.Create(Context, _carouselContainer);
            _carouselContainer.AddView(_carouselView);
            if (Arguments != null && Arguments.ContainsKey(DefaultPageArg))
            {
                _carouselView.DefaultPage = (Page)Arguments.GetInt(DefaultPageArg);
            }

            // Sets a vertical LinearLayoutManager only if the list has none yet.
            if (_recyclerView.GetLayoutManager() == null)
            {
                _recyclerView.SetLayoutManager(new LinearLayoutManager(_parentActivity));
            }

            _busyLabel.Text = Strings.SubscriptionStoreFetchingProducts;

            // Not awaited; the method shows its own progress, results and errors.
            FetchSubscriptionProducts();

            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }

        protected override void RestoreViewModel(Bundle savedInstanceState)
        {
            //nothing to restore in this fragment
        }

        public override int LayoutRes => Resource.Layout.fragment_store;

        public override string Title => Strings.SubscriptionStoreTitle;


        #region Event Handling

        /// <summary>
        /// Closes the store the same way as the back button; the cast means the host must be a
        /// StoreActivity.
        /// </summary>
        [InjectOnClick(Resource.Id.close_button)]
        protected void OnCloseButtonClicked(object sender, EventArgs args)
        {	
            ((StoreActivity)_parentActivity).OnBackPressed();
        }

        #endregion

        /// <summary>
        /// async void, so failures are caught here rather than by the caller. Two awaited steps run
        /// in order, web products first and then the store query. After each one, nothing more is
        /// done if activity.IsActive is false, so views of a closed screen are left alone. On an
        /// error the busy indicators are hidden and HandleException runs, but only while the
        /// activity is active.
        /// </summary>
        private async void FetchSubscriptionProducts()
        {
            IWebApi webApi = global::GalviLor.ServiceLocator.ServiceLocator.Locate<IWebApi>();
            StoreActivity activity = (StoreActivity)Activity;

            _progressBar.Visibility = ViewStates.Visible;
            _busyLabel.Visibility = ViewStates.Visible;

            WebSubscriptionProducts webSubscriptionProducts = null;
            try
            {
                webSubscriptionProducts = await webApi.GetSubscriptionProducts();
            }
            catch (Exception e)
            {
                if (activity.IsActive)
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    _busyLabel.Visibility = ViewStates.Gone;
                    HandleException(e);
                }
                return;
            }
            if (!activity.IsActive)
            {
                return;
            }

            // Keyed by ProductID, so a later entry with the same ID replaces the earlier one; the
            // platform test ignores case. Example: products A on android, B on ios and C on
            // Android leave keys A and C.
            Dictionary<string, WebSubscriptionProduct> webSubscriptionProductDictionary = new Dictionary<string, WebSubscriptionProduct>();
            foreach (WebSubscriptionProduct webSubscriptionProduct in webSubscriptionProducts.Products.Results)
            {
                if (webSubscriptionProduct.Platform.Equals("android", StringComparison.OrdinalIgnoreCase))
                {
                    webSubscriptionProductDictionary[webSubscriptionProduct.ProductID] = webSubscriptionProduct;
                }
            }

            IList<Xamarin.InAppBilling.Product> products;
            try
            {
                // Only the Android IDs go to the billing query, and each product it returns
                // carries the store's price.
                products = await activity.QuerySubscriptions(webSubscriptionProductDictionary.Keys);
            }
            catch (Exception e)
            {
                if (activity.IsActive)
                {
                    _progressBar.Visibility = ViewStates.Gone;
                    _busyLabel.Visibility = ViewStates.Gone;
                    HandleException(e);
                }
                return;
            }
            if (!activity.IsActive)
            {
                return;
            }

            // A store product whose ID isn't in the dictionary is dropped, and a web product the
            // store didn't return never shows; a null result gives an empty list. Each row pairs
            // the web data with the store's Price.
            List<SubscriptionProduct> subscriptionProducts = new List<SubscriptionProduct>();
            if (products != null)
            {
                foreach (Xamarin.InAppBilling.Product product in products)
                {
                    WebSubscriptionProduct webSubscriptionProduct;
                    if (webSubscriptionProductDictionary.TryGetValue(product.ProductId, out webSubscriptionProduct))
                    {
                        SubscriptionProduct subscriptionProduct = new SubscriptionProduct(webSubscriptionProduct, product.Price);
                        subscriptionProducts.Add(subscriptionProduct);
                    }
                }
            }

            // Ascending by Order: products with Order 3, 1 and 2 end up as 1, 2, 3.
            subscriptionProducts.Sort((SubscriptionProduct subscriptionProduct1, SubscriptionProduct subscriptionProduct2) =>
            {
                return subscriptionProduct1.Order - subscriptionProduct2.Order;
            });

            // A new adapter is built and set on every successful fetch.
            _adapter = new SubscriptionProductAdapter(this, subscriptionProducts);

            _recyclerView.SetAdapter(_adapter);

            _progressBar.Visibility = ViewStates.Gone;
            _busyLabel.Visibility = ViewStates.Gone;

            // Logs an analytics event recording that the subscription list was viewed.
            AppsFlyerUtil.LogEvent("af_list_view", "af_content_type", "subscription_products");
        }

        /// <summary>
        /// The chosen product is stored on the activity before the TransactionFragment is shown, so
        /// it is already set when that fragment comes up.
        /// </summary>
        private void OnBuyClicked(SubscriptionProduct subscriptionProduct)
        {
            StoreActivity activity = (StoreActivity)Activity;
            activity.CurrentTransactionSubscriptionProduct = subscriptionProduct;
            activity.ShowFragment(new TransactionFragment());
        }

        /// <summary>
        /// Started by the restore footer link. The progress dialog is hidden and disposed in
        /// finally, so it goes away on success and on error alike; an error shows an alert and
        /// stops there. A true result closes the activity, and false tells the user no active
        /// subscription was found.
        /// </summary>
        private async void OnHeaderFooterClick()
        {
            StoreActivity activity = (StoreActivity)Activity;

            ProgressDialog progressDialog = new ProgressDialog(activity);
            progressDialog.SetMessage(Strings.SubscriptionStoreRestore);
            progressDialog.Show();

            bool restoredPurchases = false;
            try
            {
                restoredPurchases = await activity.RestorePurchases();
            }
            catch (Exception e)
            {
                ViewUtils.ShowAlert(activity, e);
                return;
            }
            finally
            {
                progressDialog.Hide();
                progressDialog.Dispose();
                progressDialog = null;
            }

            if (restoredPurchases)
            {
                activity.Finish();
            }
            else
            {
                ViewUtils.ShowAlert(activity, Strings.SubscriptionStoreRestore, Strings.SubscriptionStoreRestoreNoActiveSubscriptionsFound, Strings.GenericOK, null);
            }
        }

        /// <summary>
        /// Row layout: position 0 is the header, 1 to N are the products and N + 1 is the restore
        /// footer, so ItemCount is N + 2. Example with 3 products: 0 header, 1 to 3 products, 4
        /// footer. Layout resource IDs serve as the view types.
        /// </summary>
        private class SubscriptionProductAdapter : RecyclerView.Adapter
        {
            private StoreFragment _parent;
            private SubscriptionProduct[] _subscriptionProducts;

            public SubscriptionProductAdapter(StoreFragment parent, IList<SubscriptionProduct> subscriptionProducts)
            {
                _parent = parent;
                // Copies the list into an array, so later changes to the caller's list don't
                // change the rows.
                _subscriptionProducts = new SubscriptionProduct[subscriptionProducts.Count];
                subscriptionProducts.CopyTo(_subscriptionProducts, 0);
            }

            public override int ItemCount => _subscriptionProducts.Length + 2;

            public override int GetItemViewType(int position)
            {
                if (position == 0)
                {
                    return Resource.Layout.adapter_store_header_item;
                }
                else if (position == _subscriptionProducts.Length + 1)
                {
                    return Resource.Layout.adapter_store_footer_item;
                }
                else
                {
                    return Resource.Layout.adapter_store_item;
                }
            }

            /// <summary>
            /// Since the view type is a layout ID it is inflated directly; header and footer share
            /// one holder type.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                View v = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);

                if (viewType == Resource.Layout.adapter_store_header_item || viewType == Resource.Layout.adapter_store_footer_item)
                {
                    return new SubscriptionProductHeaderFooterViewHolder(_parent, v);
                }

                return new SubscriptionProductViewHolder(_parent, v);
            }

            /// <summary>
            /// A header or footer holder gets the header text at position 0 and the underlined
            /// restore text anywhere else, which is only the footer.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                if (holder is SubscriptionProductHeaderFooterViewHolder)
                {
                    if (position == 0)
                    {
                        ((SubscriptionProductHeaderFooterViewHolder)holder).Bind(Strings.SubscriptionStoreProductsHeader);
                    }
                    else
                    {
                        ((SubscriptionProductHeaderFooterViewHolder)holder).Bind(Strings.SubscriptionStoreRestore, true);
                    }
                    return;
                }

                // Example with 3 products: position 1 gets the top-rounded background, 2 the plain
                // one and 3 the bottom-rounded one; with a single product, position 1 takes the
                // first branch instead.
                int backgroundResourceId;
                if (_subscriptionProducts.Length == 1)
                {
                    //top and bottom corners are rounded
                    backgroundResourceId = Resource.Drawable.bottom_rounded_white_or_yellow_rectangle;
                }
                else if (position == 1)
                {
                    //top corners are rounded
                    backgroundResourceId = Resource.Drawable.white_or_yellow_rectangle;
                }
                else if (position == _subscriptionProducts.Length)
                {
                    //bottom corners are rounded
                    backgroundResourceId = Resource.Drawable.bottom_rounded_white_or_yellow_rectangle_with_clicks;
                }
                else
                {
                    //no corners are rounded
                    backgroundResourceId = Resource.Drawable.white_or_yellow_rectangle_with_clicks;
                }

                // Subtracting one skips the header row, so position 1 maps to index 0.
                SubscriptionProduct subscriptionProduct = _subscriptionProducts[position - 1];
                ((SubscriptionProductViewHolder)holder).BindSubscriptionProduct(subscriptionProduct, backgroundResourceId);
            }
        }

        /// <summary>
        /// Row for one product; a click on its root view buys whatever product was bound last.
        /// </summary>
        private class SubscriptionProductViewHolder : RecyclerView.ViewHolder
        {
            /// <summary>
            /// Matches a parenthesised part with no closing bracket inside, at the very end of the
            /// text; for "Monthly (best value)" it matches "(best value)".
            /// </summary>
            private static readonly Java.Util.Regex.Pattern DescriptionHighlightRegEx = Java.Util.Regex.Pattern.Compile("\\([^\\)]*\\)$");

            private LinearLayout _rootView;

            [InjectView(Resource.Id.title_label)]
            private TextView _titleLabel;

            [InjectView(Resource.Id.description_label)]
            private TextView _descriptionLabel;

            [InjectView(Resource.Id.popular_icon)]
            private ImageView _popularImageView;

            private StoreFragment _parent;
            /// <summary>
            /// Set by BindSubscriptionProduct; since holders are recycled, a click always acts on
            /// the latest bind.
            /// </summary>
            private SubscriptionProduct _subscriptionProduct;

            public SubscriptionProductViewHolder(StoreFragment parent, View v) : base(v)
            {
                _parent = parent;
                _rootView = (LinearLayout)v;
                // Resolves the injected fields and the click handler from the row view.
                Cheeseknife.Inject(this, _rootView);
            }

            public void BindSubscriptionProduct(SubscriptionProduct subscriptionProduct, int backgroundResId)
            {
                _subscriptionProduct = subscriptionProduct;
                _rootView.SetBackgroundResource(backgroundResId);
                _titleLabel.Text = subscriptionProduct.Title;

                Java.Lang.ICharSequence descriptionText = null;

                if (subscriptionProduct.Description != null)
                {
                    // Only the first match is coloured grey_fading, from its start to its end
                    // index; without a match the plain text is used. Example: in "Plan (save)"
                    // characters 5 to 11 turn grey.
                    Java.Util.Regex.Matcher matcher = DescriptionHighlightRegEx.Matcher(subscriptionProduct.Description);
                    if (matcher.Find())
                    {
                        Android.Text.SpannableStringBuilder builder = new Android.Text.SpannableStringBuilder(subscriptionProduct.Description);
                        builder.SetSpan(new Android.Text.Style.ForegroundColorSpan(new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(_descriptionLabel.Context, Resource.Color.grey_fading))), matcher.Start(), matcher.End(), 0);
                        descriptionText = builder;
                    }
                }


                if (descriptionText != null)
                {
                    _descriptionLabel.SetText(descriptionText, TextView.BufferType.Spannable);
                }
                else
                {
                    _descriptionLabel.Text = subscriptionProduct.Description;
                }

                _popularImageView.Visibility = subscriptionProduct.Popular ? ViewStates.Visible : ViewStates.Gone;
            }

            #region Event Handling

            [InjectOnClick(Resource.Id.root_view)]
            private void OnRowClick(object sender, EventArgs e)
            {
                _parent.OnBuyClicked(_subscriptionProduct);
            }

            #endregion
        }

        /// <summary>
        /// Holder for both the header and the restore footer; every click it receives goes to
        /// OnHeaderFooterClick.
        /// </summary>
        private class SubscriptionProductHeaderFooterViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
        {
            private StoreFragment _parent;
            private TextView _textView;

            public SubscriptionProductHeaderFooterViewHolder(StoreFragment parent, View v) : base(v)
            {
                _parent = parent;
                _textView = (TextView)v;
                _textView.SetOnClickListener(this);
            }

            /// <summary>
            /// Underlined text marks the restore link and makes the view clickable; plain text sets
            /// Clickable to false, so the header doesn't react to taps.
            /// </summary>
            public void Bind(string text, bool underlined = false)
            {
                if (underlined)
                {
                    Android.Text.SpannableString content = new Android.Text.SpannableString(text);
                    content.SetSpan(new Android.Text.Style.UnderlineSpan(), 0, content.Length(), 0);
                    _textView.SetText(content, TextView.BufferType.Spannable);
                    _textView.Clickable = true;
                }
                else
                {
                    _textView.Text = text;
                    _textView.Clickable = false;
                }
            }

            #region IOnClickListener Implementation
            public void OnClick(View v)
            {
                _parent.OnHeaderFooterClick();
            }
            #endregion
        }
    }
}
