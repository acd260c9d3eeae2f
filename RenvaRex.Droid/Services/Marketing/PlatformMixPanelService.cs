/*
 * Implements IMixPanelService by forwarding each call to a Kotlin-bound MixPanelAnalytics object
 * created on the application context. Methods that take values first turn the .NET dictionary into
 * a dictionary of Java objects with toJavaDictionary. That method runs ConvertToJavaObject on each
 * value and drops the entries that convert to null.
 */
using System;
using System.Linq;
using Firebase.Analytics;
using RenvaRex.Core.Services.Marketing;
using System.Collections.Generic;
using RenvaRex.Core.Utilities.Extensions;
using Android.OS;
using Android.Runtime;

using Java.Interop;
using Newtonsoft.Json.Linq;
using System.Text.Json.Serialization;
using System.Text.Json;
using System.Text.Json.Nodes;
using RenvaRex.Core;
using System.Runtime.Serialization.Json;

namespace RenvaRex.Droid.Services.Marketing;

public class PlatformMixPanelService : IMixPanelService
{
    private RenvaRex.Core.Kotlin.Mixpanel.MixPanelAnalytics _mixPanel;

    public PlatformMixPanelService()
    {
        _mixPanel = new RenvaRex.Core.Kotlin.Mixpanel.MixPanelAnalytics(Android.App.Application.Context, "YOUR_MIXPANEL_TOKEN", false);
    }

    public void SetUserId(string userId)
    {
        _mixPanel.SetUser(userId);
    }

    public void SetUserInfo(IDictionary<string, object> values)
    {
        var javaValues = toJavaDictionary(values);
        _mixPanel.SetUserInfo(javaValues);
    }

    public void SetSuperProperties(IDictionary<string, object> values)
    {
        var javaValues = toJavaDictionary(values);
        _mixPanel.SetSuperProperties(javaValues);
    }

    public void TrackEvent(string name)
    {
        _mixPanel.Track(name);
    }

    public void TrackEvent(string name, IDictionary<string, object> values)
    {
        // A null or empty dictionary goes to the parameterless Track overload rather than sending
        // an empty property map.
        if (values is null || values.Any() is false)
        {
            _mixPanel.Track(name);
            return;
        }

        var javaValues = toJavaDictionary(values);
        _mixPanel.Track(name, javaValues);
    }

    public void Reset()
    {
        _mixPanel.Reset();
    }

    private Dictionary<string, Java.Lang.Object> toJavaDictionary(IDictionary<string, object> values)
    {
        try
        {
            // Keys whose value converts to null are left out. If a Java exception is thrown, it is
            // logged and an empty dictionary is returned, so none of the properties are sent.
            // Other exception types propagate to the caller.
            return values.Select(kvp => (kvp, ConvertToJavaObject(kvp.Value)))  // Convert each value
                .Where(a => a.Item2 != null)  // Remove null values if needed
                .Select(a => (a.kvp.Key, a.Item2))
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Item2);
        }
        catch (Java.Lang.Exception e)
        {
            RenvaRexLogger.Instance.Exception(e);
            return new Dictionary<string, Java.Lang.Object>();
        }
    }

    /// <summary>
    /// Each supported primitive maps to its boxed Java type. A DateTime is converted to UTC, and
    /// its Epoch value is multiplied by 1000 because the Java Date constructor takes milliseconds.
    /// Items of an IReadOnlyList&lt;object&gt; are converted one by one, and items that convert to
    /// null are dropped. An existing Java object passes through unchanged, and any other type is
    /// sent as its ToString text.
    /// </summary>
    private Java.Lang.Object ConvertToJavaObject(object value)
    {
        return value switch
        {
            null => null,
            string strValue => new Java.Lang.String(strValue),       // Convert string
            int intValue => new Java.Lang.Integer(intValue),       // Convert int
            long longValue => new Java.Lang.Long(longValue),        // Convert long
            float floatValue => new Java.Lang.Float(floatValue),      // Convert float
            double doubleValue => new Java.Lang.Double(doubleValue),    // Convert double
            bool boolValue => new Java.Lang.Boolean(boolValue),      // Convert boolean
            DateTime dateTimeValue => new Java.Util.Date((dateTimeValue.ToUniversalTime().Epoch()) * 1000),    // Convert date
            IReadOnlyList<object> enumerable => (Java.Lang.Object)enumerable.Select(ConvertToJavaObject).OfType<Java.Lang.Object>().ToArray(),   // Convert array or list
            Java.Lang.Object javaValue => javaValue,   // Maybe we are able to just get the value from a wrapped java object...?
            _ => new Java.Lang.String(value.ToString())              // Default case if unsupported type
        };
    }
}
