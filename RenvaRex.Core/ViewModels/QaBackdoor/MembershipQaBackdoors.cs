/*
 * Stores and cycles QA overrides of membership answers in the given preferences: each status is
 * written as its enum name under a key built from a fixed prefix and the feature or placement, and
 * read back by parsing that name. The Get methods fall back to Ignore when nothing parses. The
 * Toogle methods read the current status, pick the next one and write it before returning it, so a
 * caller can show the new state at once.
 */
using System;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core.ViewModels.QaBackdoor;

/// <summary>
/// QA overrides of membership answers, kept in the preferences under one key per feature (claims)
/// or placement (advertising). A value never set reads as Ignore, meaning the real answer
/// applies. Each toggle moves to the next status and wraps round to Ignore; only advertisable
/// features have the "yes after the advertisement" status.
/// </summary>
public class MembershipQaBackdoors : IMembershipQaBackdoors
{
    /// <summary>
    /// The two prefixes keep claim overrides and placement overrides apart in the shared
    /// preferences.
    /// </summary>
    private const string ClaimKeyPrefix = "qa_membership_claim_";
    private const string AdvertisableKeyPrefix = "qa_membership_advertisable_";

    public QaMembershipClaimStatus GetHasClaimFor<TEnum>(IPreferences preferences, TEnum feature) =>
        Read(preferences, ClaimKey(feature), QaMembershipClaimStatus.Ignore);

    public QaMembershipStatus GetIsAdvertisableFor(IPreferences preferences, MembershipDiscoveryPlacements placement) =>
        Read(preferences, AdvertisableKey(placement), QaMembershipStatus.Ignore);

    public void SetHasClaimFor<TEnum>(IPreferences preferences, TEnum feature, QaMembershipClaimStatus value) =>
        preferences.SetString(ClaimKey(feature), value.ToString());

    public void SetIsAdvertisableFor(IPreferences preferences, MembershipDiscoveryPlacements placement, QaMembershipStatus value) =>
        preferences.SetString(AdvertisableKey(placement), value.ToString());

    public QaMembershipClaimStatus ToogleHasClaimFor<TEnum>(IPreferences preferences, TEnum feature)
    {
        // Yes moves on to YesAfterAdvertisment; that value, and any other, falls through to
        // Ignore, closing the cycle Ignore, No, Yes, YesAfterAdvertisment.
        var next = GetHasClaimFor(preferences, feature) switch
        {
            QaMembershipClaimStatus.Ignore => QaMembershipClaimStatus.No,
            QaMembershipClaimStatus.No => QaMembershipClaimStatus.Yes,
            QaMembershipClaimStatus.Yes => QaMembershipClaimStatus.YesAfterAdvertisment,
            _ => QaMembershipClaimStatus.Ignore
        };
        SetHasClaimFor(preferences, feature, next);
        return next;
    }

    public QaMembershipClaimStatus ToogleHasClaimForNonAdvertisables<TEnum>(IPreferences preferences, TEnum feature)
    {
        // Yes and a leftover YesAfterAdvertisment both go back to Ignore, so this cycle has three
        // steps.
        var next = GetHasClaimFor(preferences, feature) switch
        {
            QaMembershipClaimStatus.Ignore => QaMembershipClaimStatus.No,
            QaMembershipClaimStatus.No => QaMembershipClaimStatus.Yes,
            _ => QaMembershipClaimStatus.Ignore
        };
        SetHasClaimFor(preferences, feature, next);
        return next;
    }

    public QaMembershipStatus ToogleIsAdvertisableFor(IPreferences preferences, MembershipDiscoveryPlacements placement)
    {
        var next = GetIsAdvertisableFor(preferences, placement) switch
        {
            QaMembershipStatus.Ignore => QaMembershipStatus.No,
            QaMembershipStatus.No => QaMembershipStatus.Yes,
            _ => QaMembershipStatus.Ignore
        };
        SetIsAdvertisableFor(preferences, placement, next);
        return next;
    }

    /// <summary>
    /// The enum type's name is part of the key, so members with the same name in two feature enums
    /// get separate overrides; for a member Foo of an enum Bar the key is
    /// "qa_membership_claim_Bar_Foo".
    /// </summary>
    private static string ClaimKey<TEnum>(TEnum feature) => $"{ClaimKeyPrefix}{typeof(TEnum).Name}_{feature}";

    private static string AdvertisableKey(MembershipDiscoveryPlacements placement) => $"{AdvertisableKeyPrefix}{placement}";

    /// <summary>
    /// A key never set reads as null, which TryParse rejects, so the default is returned.
    /// </summary>
    private static TStatus Read<TStatus>(IPreferences preferences, string key, TStatus defaultValue) where TStatus : struct, Enum =>
        Enum.TryParse<TStatus>(preferences.GetString(key, null), out var value) ? value : defaultValue;
}
