/*
 * A card view that shows the address and client number of the first SupplyPrincipal record in the
 * local Realm store, or text set directly by callers. Each constructor inflates
 * principalsupply_view into the card, finds its child views and fills them straight away from the
 * store. OnClick only records an action and a flag. The right arrow and the tap handler are
 * switched on the next time ShowSupplyInfo reloads the content, and then only when more than one
 * ListaSuministro is stored. SetCustomSupply and SetCustomSupplyWithoutNumber overwrite the texts
 * without reading the store.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.ConstraintLayout.Widget;
using Common.functions;
using Data.models.Home;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BradeLia.Droid.Modules.Commons.Supply.Component
{
    public class PrincipalSupplyComponent : CardView
    {
        private CardView supplyComponentLayout;
        private ConstraintLayout containerlayout;
        private TextView supplyComponentAddressTextView;
        private TextView supplyComponentClientTextView;
        private ImageView supplyComponentArrowRightImageView;
        /// <summary>
        /// Starts false. The constructors run SetSupplyContent before any OnClick call, so that
        /// first load never wires the click.
        /// </summary>
        private bool isClickeable = false;
        private Action actionToExecute;

        public PrincipalSupplyComponent(Context context) : base(context)
        {
            Init();
        }
        public PrincipalSupplyComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }
        public PrincipalSupplyComponent(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        private void Init()
        {
            // Passing this as root attaches the inflated layout inside the card itself, so the ids
            // looked up below are found within it.
            var view = View.Inflate(Context, Resource.Layout.principalsupply_view, this);
            FindViews(view);
            SetSupplyContent();
        }

        private void FindViews(View view)
        {
            this.supplyComponentLayout = view.FindViewById<CardView>(Resource.Id.containerView);
            this.containerlayout = view.FindViewById<ConstraintLayout>(Resource.Id.principal_supply_container);
            this.supplyComponentAddressTextView = view.FindViewById<TextView>(Resource.Id.addressTextView);
            this.supplyComponentClientTextView = view.FindViewById<TextView>(Resource.Id.clientTextView);
            this.supplyComponentArrowRightImageView = view.FindViewById<ImageView>(Resource.Id.arrowRightImageView);
        }

        /// <summary>
        /// On its own this changes nothing on screen. ShowSupplyInfo must run afterwards for the
        /// arrow and the click handler to appear.
        /// </summary>
        public void OnClick(Action actionOnClick)
        {
            this.isClickeable = true;
            this.actionToExecute = actionOnClick;
        }

        private void ActivateClick()
        {
            this.supplyComponentArrowRightImageView.Visibility = ViewStates.Visible;
            // The handler is taken off before it is added, so calling ShowSupplyInfo more than once
            // still runs the action once per tap.
            this.supplyComponentLayout.Click -= OnSupplyClick;
            this.supplyComponentLayout.Click += OnSupplyClick;
        }

        /// <summary>
        /// Runs whatever action the latest OnClick call stored.
        /// </summary>
        private void OnSupplyClick(object c, EventArgs e) => this.actionToExecute();

        private void SetSupplyContent()
        {
            // Both queries load every record of their type into memory. Only the first
            // SupplyPrincipal is shown, and the supply list is used only for its count.
            List<SupplyPrincipal> supplyPrincipal = DataManager.RealmInstance.All<SupplyPrincipal>().ToList();
            List<ListaSuministro> listSupplies = DataManager.RealmInstance.All<ListaSuministro>().ToList();

            var itemPrincipal = supplyPrincipal.FirstOrDefault();

            // When no principal is stored, both texts keep their previous values or the layout's
            // defaults.
            if (itemPrincipal != null)
            {
                // Dots are removed, the result is trimmed and then title-cased. For example "RUA
                // A. SILVA 10" becomes "Rua A Silva 10". A null address shows "-".
                var addressInfo = itemPrincipal.Direccion?.Replace(".", "").Trim() ?? "-";
                this.supplyComponentAddressTextView.Text = ToTitleCase(addressInfo);
                this.supplyComponentClientTextView.Text = Context.GetString(Resource.String.smart_client_client_number, itemPrincipal.CodigoSuministro ?? "-");

                // With zero or one stored supply, no tap handler is added and the arrow's
                // visibility is left as it was.
                if (this.isClickeable && listSupplies.Count() > 1)
                {
                    ActivateClick();
                }
            }

        }

        public void ShowSupplyInfo()
        {
            SetSupplyContent();
        }

        /// <summary>
        /// A null or empty address hides the address line and re-anchors the client number to the
        /// vertical centre of the container. Otherwise the address is cleaned the same way as the
        /// stored one. Nothing here makes the address view visible again, so once it is hidden it
        /// stays hidden for later calls on the same card.
        /// </summary>
        public void SetCustomSupply(string supplyNumber, string address = "")
        {
            if (string.IsNullOrEmpty(address))
            {
                this.supplyComponentAddressTextView.Visibility = ViewStates.Gone;
                CenterSupplyNumber();
            }
            else
            {
                address = address?.Replace(".", "").Trim() ?? "-";
                this.supplyComponentAddressTextView.Text = ToTitleCase(address);
            }
            this.supplyComponentClientTextView.Text = Context.GetString(Resource.String.smart_client_client_number, supplyNumber);
        }

        public void SetCustomSupplyWithoutNumber(string addressInfo, string addressInfoSecond)
        {
            this.supplyComponentAddressTextView.Text = ToTitleCase(addressInfo);
            this.supplyComponentClientTextView.Text = addressInfoSecond;
        }

        /// <summary>
        /// Clones the container's current constraints, ties the top and bottom of clientTextView to
        /// the top and bottom of the container with zero margin, which centres it vertically, and
        /// applies the set back.
        /// </summary>
        private void CenterSupplyNumber()
        {
            var constraintSet = new ConstraintSet();
            constraintSet.Clone(this.containerlayout);
            constraintSet.Connect(Resource.Id.clientTextView, ConstraintSet.Top, Resource.Id.principal_supply_container, ConstraintSet.Top, 0);
            constraintSet.Connect(Resource.Id.clientTextView, ConstraintSet.Bottom, Resource.Id.principal_supply_container, ConstraintSet.Bottom, 0);
            constraintSet.ApplyTo(this.containerlayout);
        }

        /// <summary>
        /// Lower-cases the text first, because TextInfo.ToTitleCase leaves words in all capitals
        /// unchanged. The current culture's casing rules apply. Null or empty input is returned as
        /// it is.
        /// </summary>
        public string ToTitleCase(string inputText)
        {
            if (!string.IsNullOrEmpty(inputText))
            {
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(inputText.ToLower());
            }
            return inputText;
        }
    }
}
