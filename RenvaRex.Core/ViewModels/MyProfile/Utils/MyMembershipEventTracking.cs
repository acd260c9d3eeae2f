/*
 * Sends VIP membership analytics events to the marketing tracker, each with a dictionary of
 * properties that describe the user's current subscription. The cancel-initiated, view and
 * cancel-completed methods build their properties with CreateBaseProperties. The three
 * discount-offer methods use CreateOfferProperties, which adds fixed offer fields to that base.
 * Each method then sends one named event, and any exception is logged instead of being thrown to
 * the caller. The subscription is read again on every access, and the device-level subscription is
 * used before the membership service's.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Accounts;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.ViewModels.MyProfile.Utils
{
    public class MyMembershipEventTracking : IMyMembershipEventTracking
    {
        /// <summary>
        /// These fixed values are sent with every discount-offer event and are not derived from the
        /// subscription.
        /// </summary>
        private const string OFFER_TYPE_YEARLY_DISCOUNT = "yearly discount";
        private const string DISCOUNT_PERCENT_40 = "40%";
        
        private readonly ICoreServices _coreServices;
        private readonly IMarketingTracker _marketingTracker;
        private readonly IDeviceMembershipVipSubscriptionGetter _deviceMembershipVipSubscription;
        private readonly ITDateTime _tDateTime;

        /// <summary>
        /// This is evaluated on every read, so the cancel-completed method and CreateBaseProperties
        /// each look up the subscription separately; a null device subscription falls back to the
        /// membership service.
        /// </summary>
        private MembershipVipSubscription VipSubscription => _deviceMembershipVipSubscription.GetSubscription() ?? _coreServices.MembershipService.VipSubscription;

        public MyMembershipEventTracking(ICoreServices coreServices, 
            IMarketingTracker marketingTracker, 
            IDeviceMembershipVipSubscriptionGetter deviceMembershipVipSubscription,
            ITDateTime tDateTime)
        {
            _coreServices = coreServices;
            _marketingTracker = marketingTracker;
            _deviceMembershipVipSubscription = deviceMembershipVipSubscription;
            _tDateTime = tDateTime;
        }
        
        public void TrackVipMembershipView()
        {
            // Building the properties reads membership state, so it sits inside the try with the
            // send, and a failure in either step is only logged.
            try
            {
                var properties = CreateBaseProperties();
                _marketingTracker.TrackEvent("vip_membership_view", properties);
            }
            catch (Exception ex)
            {
                _coreServices.Log.Exception(ex);
            }
        }

        public void TrackVipMembershipCancelInitiated()
        {
            try
            {
                var properties = CreateBaseProperties();
                _marketingTracker.TrackEvent("vip_membership_cancel_initiated", properties);
            }
            catch (Exception ex)
            {
                _coreServices.Log.Exception(ex);
            }
        }

        public void TrackVipMembershipDiscountOfferShown()
        {
            try
            {
                var properties = CreateOfferProperties();
                _marketingTracker.TrackEvent("vip_membership_discount_offer_shown", properties);
            }
            catch (Exception ex)
            {
                _coreServices.Log.Exception(ex);
            }
        }

        public void TrackVipMembershipDiscountOfferAccepted()
        {
            try
            {
                var properties = CreateOfferProperties();
                _marketingTracker.TrackEvent("vip_membership_discount_offer_accepted", properties);
            }
            catch (Exception ex)
            {
                _coreServices.Log.Exception(ex);
            }
        }

        public void TrackVipMembershipDiscountOfferDeclined()
        {
            try
            {
                var properties = CreateOfferProperties();
                _marketingTracker.TrackEvent("vip_membership_discount_offer_declined", properties);
            }
            catch (Exception ex)
            {
                _coreServices.Log.Exception(ex);
            }
        }

        public void TrackVipMembershipCancelCompleted(string reasonText = null, string reasonOtherText = null)
        {
            try
            {
                var properties = CreateBaseProperties();
                
                // days_remaining is left out when there is no subscription, no expiration date, or
                // the epoch does not convert to a local time.
                if (VipSubscription?.ExpirationDate is { } expirationEpoch &&
                    expirationEpoch.ToDateTimeLocal() is { } expirationDateTime)
                {
                    // TimeSpan.Days truncates toward zero: an expiration 36 hours away gives 1, 20
                    // hours gives 0, and a past date gives a negative count. Anything below 1 is
                    // raised to 1, so the event never reports zero or negative days.
                    var daysRemaining = (expirationDateTime - _tDateTime.Now).Days;
                    if (daysRemaining < 1)
                    {
                        daysRemaining = 1;
                    }
                    properties["days_remaining"] = daysRemaining;
                }

                // Null, empty or whitespace-only reasons are omitted instead of being sent as
                // blank properties.
                if (!string.IsNullOrWhiteSpace(reasonText))
                {
                    properties["reason"] = reasonText;
                }

                if (!string.IsNullOrWhiteSpace(reasonOtherText))
                {
                    properties["reason_other"] = reasonOtherText;
                }

                _marketingTracker.TrackEvent("vip_membership_cancel_completed", properties);
            }
            catch (Exception ex)
            {
                _coreServices.Log.Exception(ex);
            }
        }

        /// <summary>
        /// With no subscription this returns an empty dictionary. Otherwise the status is chosen in
        /// priority order: ambassador, then complimentary, then trial, then paid, so an ambassador
        /// who is in a trial still reports ambassador.
        /// </summary>
        private Dictionary<string, object> CreateBaseProperties()
        {
            var properties = new Dictionary<string, object>();
            
            var subscription = VipSubscription;
            if (subscription != null)
            {
                if (_coreServices.MembershipService.Levels.IsAmbassador)
                {
                    properties["status"] = "ambassador";
                }
                else if (_coreServices.MembershipService.Levels.IsComplimentaryVip)
                {
                    properties["status"] = "complimentary";
                }
                else if (subscription.InTrialPeriod)
                {
                    properties["status"] = "trial";
                }
                else
                {
                    properties["status"] = "paid";
                }
                
                if (!_coreServices.MembershipService.Levels.IsAmbassador && !_coreServices.MembershipService.Levels.IsComplimentaryVip)
                {
                    // Plan type and renewal date are sent only for users who are neither
                    // ambassador nor complimentary. The renewal period takes precedence over the
                    // current period, and any value other than Yearly, including a null period, is
                    // reported as monthly.
                    var period = subscription.RenewalPeriod ?? subscription.Period;
                    properties["plan_type"] = period == AccessResponseSubscriptionPeriod.Yearly 
                        ? "yearly" 
                        : "monthly";
                    
                    if (subscription.RenewalDate != null)
                    {
                        properties["renewal_date"] = subscription.RenewalDate.Value.ToDateTime();
                    }
                }
            }
            
            return properties;
        }

        private Dictionary<string, object> CreateOfferProperties()
        {
            // The offer keys are added on top of the base properties; the base never sets these
            // keys, so nothing from it is overwritten.
            var properties = CreateBaseProperties();
            properties["offer_type"] = OFFER_TYPE_YEARLY_DISCOUNT;
            properties["discount_percent"] = DISCOUNT_PERCENT_40;
            
            return properties;
        }
    }
}
