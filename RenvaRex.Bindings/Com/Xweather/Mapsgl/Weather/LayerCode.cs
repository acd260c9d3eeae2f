/*
 * Exposes a Java enum class to .NET. Every static property reads one constant over JNI and wraps
 * it as a LayerCode. Entries, ValueOf and Values call the enum's static methods, and Value calls
 * an instance getter. All members share the single _members table, which is keyed by the Java
 * class name and the managed type, so each JNI name and signature string below must match the Java
 * class exactly. No getter keeps its result: each access makes a fresh JNI call and passes the
 * returned local reference to the wrapper. Instances come only from the runtime through the handle
 * constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Xweather.Mapsgl.Weather
{
    /// <summary>
    /// Ties this wrapper to the existing Java class named here. When the runtime wraps an object of
    /// that Java class, this registration is what selects LayerCode. DoNotGenerateAcw stops the
    /// build from generating a Java-side wrapper class, since the Java class already exists in the
    /// bound library.
    /// </summary>
    [Register("com/xweather/mapsgl/weather/LayerCode", DoNotGenerateAcw = true)]
    public sealed class LayerCode : global::Java.Lang.Enum
    {
        /// <summary>
        /// Single member table used by every accessor below. It resolves methods and fields from
        /// the string ids they pass, such as "getValue.()Ljava/lang/String;", against the Java
        /// class named here. This class name must stay identical to the Register name, or every
        /// lookup fails at run time.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/xweather/mapsgl/weather/LayerCode", typeof(LayerCode));

        /// <summary>
        /// Hides the inherited class_ref with this class's own JNI class handle. Code that reads
        /// LayerCode.class_ref therefore gets this enum class and not the base java.lang.Enum.
        /// </summary>
        internal static new IntPtr class_ref
        {
            // The handle is read from the peer type held by _members on every access. It belongs
            // to that type reference, so callers must not free it or keep it beyond that
            // reference's lifetime.
            get => _members.JniPeerType.PeerReference.Handle;
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get => _members;
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get => _members.JniPeerType.PeerReference.Handle;
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            // ManagedPeerType is the typeof(LayerCode) given to _members, so this value and
            // ThresholdClass always describe the same class.
            get => _members.ManagedPeerType;
        }

        /// <summary>
        /// Called by the runtime when it wraps a Java reference received from JNI, as GetObject
        /// does in the getters below. The ownership argument says whether the new wrapper takes
        /// over that reference or leaves it to the caller. The constructor is internal because
        /// constants come only from the Java side.
        /// </summary>
        internal LayerCode(IntPtr t, JniHandleOwnership ownership)
            : base(t, ownership) { }

        /// <summary>
        /// Returns the Kotlin EnumEntries list for this enum, a read-only list of its constants, by
        /// calling the Java class's static getEntries. Unlike Values, the result is a live
        /// IEnumEntries wrapper and not a managed array. Every read makes a new JNI call.
        /// </summary>
        public static unsafe global::Kotlin.Enums.IEnumEntries Entries
        {
            [Register("getEntries", "()Lkotlin/enums/EnumEntries;", "")]
            get
            {
                // The id joins the Java method name and its JNI descriptor. Empty parentheses mean
                // no parameters, and the part after them is the return type. Both parts must match
                // the Java method exactly for the lookup to succeed.
                const string __id = "getEntries.()Lkotlin/enums/EnumEntries;";
                try
                {
                    // The argument pointer is null because the method takes no parameters. The
                    // result is a JNI local reference that has to be released, which the next line
                    // arranges.
                    var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                    // TransferLocalRef hands the local reference to the new wrapper, which then
                    // owns it, so no DeleteLocalRef is needed here. The wrapper is typed as the
                    // IEnumEntries interface because the Java method returns an interface type.
                    return global::Java.Lang.Object.GetObject<global::Kotlin.Enums.IEnumEntries>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// String reported by this constant's Java getValue method. This getter is separate from
        /// the enum's name, so its result need not equal the constant name. Don't pass it to
        /// ValueOf unless the two are known to match.
        /// </summary>
        public unsafe string Value
        {
            [Register("getValue", "()Ljava/lang/String;", "")]
            get
            {
                // The descriptor says getValue takes no arguments and returns java.lang.String.
                const string __id = "getValue.()Ljava/lang/String;";
                try
                {
                    // Nonvirtual invocation calls getValue as declared on this Java class, with
                    // this instance as the receiver, instead of looking it up through the object's
                    // runtime class.
                    var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod(__id, this, null);
                    // Copies the Java string into a .NET string. TransferLocalRef also releases
                    // the local reference returned by the call, so nothing else has to free it.
                    return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Register carries the exact Java constant name. The managed name drops the underscores
        /// and capitalises each word, so ADMIN_2_BOUNDARIES becomes Admin2Boundaries. Use the
        /// Register form, not the property name, when calling ValueOf.
        /// </summary>
        [Register("ADMIN_2_BOUNDARIES")]
        public static LayerCode? Admin2Boundaries
        {
            // The key is the Java field name, a dot, then the field's JNI type descriptor, and
            // both parts must match the Java class or the lookup fails at run time. Under JNI
            // rules the first static field lookup initialises the Java class, which creates all of
            // its constants. GetObject then adopts the local reference that GetObjectValue
            // returned, just as in Entries.
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ADMIN_2_BOUNDARIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ADMIN_3_4_BOUNDARIES")]
        public static LayerCode? Admin34Boundaries
        {
            // Separate digit groups merge in the managed name: ADMIN_3_4_BOUNDARIES becomes
            // Admin34Boundaries. The Java name therefore can't be rebuilt from the property name
            // alone; take it from the Register attribute.
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ADMIN_3_4_BOUNDARIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ADMIN_5_6_BOUNDARIES")]
        public static LayerCode? Admin56Boundaries
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ADMIN_5_6_BOUNDARIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Like every constant property, this getter keeps no result. Each read makes a fresh
        /// static-field read over JNI and builds a wrapper, so code that reads it repeatedly, as in
        /// a loop, can keep it in a local first.
        /// </summary>
        [Register("AIR_QUALITY")]
        public static LayerCode? AirQuality
        {
            // The getter uses only the key string, not the Register attribute, so the attribute
            // alone doesn't decide which field is read. Change both together when editing.
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_HEALTH_INDEX_CATEGORIES")]
        public static LayerCode? AirQualityHealthIndexCategories
        {
            // Each getter resolves its own field independently. A typo in one key string therefore
            // breaks only that one property and is only seen when that property is first read.
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_HEALTH_INDEX_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_INDEX")]
        public static LayerCode? AirQualityIndex
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_INDEX_CAI_CATEGORIES")]
        public static LayerCode? AirQualityIndexCaiCategories
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX_CAI_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Acronyms in the Java name are capitalised like ordinary words, so
        /// AIR_QUALITY_INDEX_CAQI_CATEGORIES becomes AirQualityIndexCaqiCategories. CAI and CAQI
        /// stay two distinct constants with two distinct fields.
        /// </summary>
        [Register("AIR_QUALITY_INDEX_CAQI_CATEGORIES")]
        public static LayerCode? AirQualityIndexCaqiCategories
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX_CAQI_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_INDEX_CATEGORIES")]
        public static LayerCode? AirQualityIndexCategories
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_INDEX_CHINA_CATEGORIES")]
        public static LayerCode? AirQualityIndexChinaCategories
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX_CHINA_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_INDEX_EAQI_CATEGORIES")]
        public static LayerCode? AirQualityIndexEaqiCategories
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX_EAQI_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_INDEX_INDIA_CATEGORIES")]
        public static LayerCode? AirQualityIndexIndiaCategories
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX_INDIA_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_INDEX_UBA_DAQI_CATEGORIES")]
        public static LayerCode? AirQualityIndexUbaDaqiCategories
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX_UBA_DAQI_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("AIR_QUALITY_INDEX_UK_DAQI_CATEGORIES")]
        public static LayerCode? AirQualityIndexUkDaqiCategories
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("AIR_QUALITY_INDEX_UK_DAQI_CATEGORIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ALERTS")]
        public static LayerCode? Alerts
        {
            // The return type is nullable because GetObject yields null for a null handle. Callers
            // that dereference the result should check for null, which the annotation allows.
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ALERTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ALERTS_OUTLINE")]
        public static LayerCode? AlertsOutline
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ALERTS_OUTLINE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("BOUNDARIES")]
        public static LayerCode? Boundaries
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("BOUNDARIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("CARBON_MONOXIDE")]
        public static LayerCode? CarbonMonoxide
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("CARBON_MONOXIDE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("CLOUD_COVER")]
        public static LayerCode? CloudCover
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("CLOUD_COVER.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("CONVECTIVE")]
        public static LayerCode? Convective
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("CONVECTIVE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("CONVECTIVE_OUTLINE")]
        public static LayerCode? ConvectiveOutline
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("CONVECTIVE_OUTLINE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("DEW_POINTS")]
        public static LayerCode? DewPoints
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("DEW_POINTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("DROUGHT_MONITOR")]
        public static LayerCode? DroughtMonitor
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("DROUGHT_MONITOR.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("DROUGHT_MONITOR_OUTLINE")]
        public static LayerCode? DroughtMonitorOutline
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("DROUGHT_MONITOR_OUTLINE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("EARTHQUAKES")]
        public static LayerCode? Earthquakes
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("EARTHQUAKES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("EARTHQUAKES_HEAT")]
        public static LayerCode? EarthquakesHeat
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("EARTHQUAKES_HEAT.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("FEELS_LIKE")]
        public static LayerCode? FeelsLike
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FEELS_LIKE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("FIRES")]
        public static LayerCode? Fires
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FIRES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("FIRES_ICONS")]
        public static LayerCode? FiresIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FIRES_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Abbreviated words keep their abbreviation and only change case, so FIRES_OBS becomes
        /// FiresObs. The FIRES_OBS_ variants that follow are each a separate field with a separate
        /// key.
        /// </summary>
        [Register("FIRES_OBS")]
        public static LayerCode? FiresObs
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FIRES_OBS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("FIRES_OBS_HEAT")]
        public static LayerCode? FiresObsHeat
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FIRES_OBS_HEAT.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("FIRES_OBS_ICONS")]
        public static LayerCode? FiresObsIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FIRES_OBS_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("FIRES_OBS_NAMES")]
        public static LayerCode? FiresObsNames
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FIRES_OBS_NAMES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("FIRES_OUTLOOK")]
        public static LayerCode? FiresOutlook
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FIRES_OUTLOOK.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("FIRES_PERIMETER")]
        public static LayerCode? FiresPerimeter
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("FIRES_PERIMETER.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_SEVERE_PROBABILITY")]
        public static LayerCode? HailSevereProbability
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SEVERE_PROBABILITY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Region variants ending in _AUSTRALIA, _EUROPE, _JAPAN or _UNITED_STATES are separate
        /// Java constants with their own fields. In the managed name the suffix is appended in
        /// camel case, so HAIL_SEVERE_PROBABILITY_UNITED_STATES becomes
        /// HailSevereProbabilityUnitedStates.
        /// </summary>
        [Register("HAIL_SEVERE_PROBABILITY_AUSTRALIA")]
        public static LayerCode? HailSevereProbabilityAustralia
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SEVERE_PROBABILITY_AUSTRALIA.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_SEVERE_PROBABILITY_EUROPE")]
        public static LayerCode? HailSevereProbabilityEurope
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SEVERE_PROBABILITY_EUROPE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_SEVERE_PROBABILITY_JAPAN")]
        public static LayerCode? HailSevereProbabilityJapan
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SEVERE_PROBABILITY_JAPAN.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_SEVERE_PROBABILITY_UNITED_STATES")]
        public static LayerCode? HailSevereProbabilityUnitedStates
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SEVERE_PROBABILITY_UNITED_STATES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Constants without a region suffix, such as HAIL_SIZE, sit just before their regional
        /// variants. That placement comes from sorting by Java name, not from any grouping the
        /// getters rely on.
        /// </summary>
        [Register("HAIL_SIZE")]
        public static LayerCode? HailSize
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SIZE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_SIZE_AUSTRALIA")]
        public static LayerCode? HailSizeAustralia
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SIZE_AUSTRALIA.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_SIZE_EUROPE")]
        public static LayerCode? HailSizeEurope
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SIZE_EUROPE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_SIZE_JAPAN")]
        public static LayerCode? HailSizeJapan
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SIZE_JAPAN.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_SIZE_UNITED_STATES")]
        public static LayerCode? HailSizeUnitedStates
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_SIZE_UNITED_STATES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_THREATS")]
        public static LayerCode? HailThreats
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_THREATS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_THREATS_POINTS")]
        public static LayerCode? HailThreatsPoints
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_THREATS_POINTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_THREATS_POLYGONS")]
        public static LayerCode? HailThreatsPolygons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_THREATS_POLYGONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HAIL_THREATS_TRACKS")]
        public static LayerCode? HailThreatsTracks
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HAIL_THREATS_TRACKS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HEAT_INDEX")]
        public static LayerCode? HeatIndex
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HEAT_INDEX.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("HUMIDITY")]
        public static LayerCode? Humidity
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("HUMIDITY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Short Java names map one to one: LAND becomes Land, so the key string differs from the
        /// property name only in letter case.
        /// </summary>
        [Register("LAND")]
        public static LayerCode? Land
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LAND.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_ALL")]
        public static LayerCode? LightningAll
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_ALL.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_ALL_ICONS")]
        public static LayerCode? LightningAllIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_ALL_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY")]
        public static LayerCode? LightningDensity
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_AUSTRALIA")]
        public static LayerCode? LightningDensityAustralia
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_AUSTRALIA.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Multi-word qualifiers are joined without separators, so
        /// LIGHTNING_DENSITY_CLOUD_TO_GROUND becomes LightningDensityCloudToGround. Its regional
        /// variants below append the region after the whole qualifier.
        /// </summary>
        [Register("LIGHTNING_DENSITY_CLOUD_TO_GROUND")]
        public static LayerCode? LightningDensityCloudToGround
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_CLOUD_TO_GROUND.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_CLOUD_TO_GROUND_AUSTRALIA")]
        public static LayerCode? LightningDensityCloudToGroundAustralia
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_CLOUD_TO_GROUND_AUSTRALIA.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_CLOUD_TO_GROUND_EUROPE")]
        public static LayerCode? LightningDensityCloudToGroundEurope
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_CLOUD_TO_GROUND_EUROPE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_CLOUD_TO_GROUND_JAPAN")]
        public static LayerCode? LightningDensityCloudToGroundJapan
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_CLOUD_TO_GROUND_JAPAN.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_CLOUD_TO_GROUND_UNITED_STATES")]
        public static LayerCode? LightningDensityCloudToGroundUnitedStates
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_CLOUD_TO_GROUND_UNITED_STATES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_EUROPE")]
        public static LayerCode? LightningDensityEurope
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_EUROPE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// INTRACLOUD is a single word in the Java name, so it becomes Intracloud and not
        /// IntraCloud. Camel casing follows underscores only.
        /// </summary>
        [Register("LIGHTNING_DENSITY_INTRACLOUD")]
        public static LayerCode? LightningDensityIntracloud
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_INTRACLOUD.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_INTRACLOUD_AUSTRALIA")]
        public static LayerCode? LightningDensityIntracloudAustralia
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_INTRACLOUD_AUSTRALIA.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_INTRACLOUD_EUROPE")]
        public static LayerCode? LightningDensityIntracloudEurope
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_INTRACLOUD_EUROPE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_INTRACLOUD_JAPAN")]
        public static LayerCode? LightningDensityIntracloudJapan
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_INTRACLOUD_JAPAN.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_INTRACLOUD_UNITED_STATES")]
        public static LayerCode? LightningDensityIntracloudUnitedStates
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_INTRACLOUD_UNITED_STATES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_JAPAN")]
        public static LayerCode? LightningDensityJapan
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_JAPAN.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_DENSITY_UNITED_STATES")]
        public static LayerCode? LightningDensityUnitedStates
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_DENSITY_UNITED_STATES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_FLASH")]
        public static LayerCode? LightningFlash
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_FLASH.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_STRIKES")]
        public static LayerCode? LightningStrikes
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_STRIKES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_STRIKES_HEAT")]
        public static LayerCode? LightningStrikesHeat
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_STRIKES_HEAT.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_STRIKES_ICONS")]
        public static LayerCode? LightningStrikesIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_STRIKES_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_THREATS")]
        public static LayerCode? LightningThreats
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_THREATS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_THREATS_POINTS")]
        public static LayerCode? LightningThreatsPoints
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_THREATS_POINTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_THREATS_POLYGONS")]
        public static LayerCode? LightningThreatsPolygons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_THREATS_POLYGONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("LIGHTNING_THREATS_TRACKS")]
        public static LayerCode? LightningThreatsTracks
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("LIGHTNING_THREATS_TRACKS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("NITRIC_OXIDE")]
        public static LayerCode? NitricOxide
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("NITRIC_OXIDE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("NITROGEN_DIOXIDE")]
        public static LayerCode? NitrogenDioxide
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("NITROGEN_DIOXIDE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("OCEAN_CURRENTS")]
        public static LayerCode? OceanCurrents
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("OCEAN_CURRENTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("OCEAN_CURRENTS_PARTICLES")]
        public static LayerCode? OceanCurrentsParticles
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("OCEAN_CURRENTS_PARTICLES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("OZONE")]
        public static LayerCode? Ozone
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("OZONE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("PARTICULATE_MATTER_10_MICRON")]
        public static LayerCode? ParticulateMatter10Micron
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PARTICULATE_MATTER_10_MICRON.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Letters inside a digit group are lowercased in the managed name, giving
        /// ParticulateMatter2p5Micron. The key string keeps the uppercase 2P5, and ValueOf needs
        /// that form.
        /// </summary>
        [Register("PARTICULATE_MATTER_2P5_MICRON")]
        public static LayerCode? ParticulateMatter2p5Micron
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PARTICULATE_MATTER_2P5_MICRON.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Properties are ordered by Java name in character-code order, which puts PLACES before
        /// PLACE_CITY because an underscore sorts after letters. This listing order need not match
        /// the order in which Values or Entries return the constants.
        /// </summary>
        [Register("PLACES")]
        public static LayerCode? Places
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PLACES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("PLACE_CITY")]
        public static LayerCode? PlaceCity
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PLACE_CITY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("PLACE_COUNTRY")]
        public static LayerCode? PlaceCountry
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PLACE_COUNTRY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("PLACE_NEIGHBORHOOD")]
        public static LayerCode? PlaceNeighborhood
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PLACE_NEIGHBORHOOD.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("PLACE_STATE")]
        public static LayerCode? PlaceState
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PLACE_STATE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("PRECIPITATION")]
        public static LayerCode? Precipitation
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PRECIPITATION.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("PRECIPITATION_RATE")]
        public static LayerCode? PrecipitationRate
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PRECIPITATION_RATE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("PRESSURE_MEAN_SEA_LEVEL")]
        public static LayerCode? PressureMeanSeaLevel
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("PRESSURE_MEAN_SEA_LEVEL.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("RADAR")]
        public static LayerCode? Radar
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("RADAR.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("RIVER_OBSERVATIONS")]
        public static LayerCode? RiverObservations
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("RIVER_OBSERVATIONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ROADS")]
        public static LayerCode? Roads
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ROADS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// ROAD_ALL follows ROADS for the same character-code reason as PLACE_CITY following
        /// PLACES. The two are unrelated fields despite the shared prefix.
        /// </summary>
        [Register("ROAD_ALL")]
        public static LayerCode? RoadAll
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ROAD_ALL.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ROAD_MOTORWAY")]
        public static LayerCode? RoadMotorway
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ROAD_MOTORWAY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ROAD_PRIMARY")]
        public static LayerCode? RoadPrimary
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ROAD_PRIMARY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ROAD_SECONDARY_TERTIARY")]
        public static LayerCode? RoadSecondaryTertiary
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ROAD_SECONDARY_TERTIARY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ROAD_STREET")]
        public static LayerCode? RoadStreet
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ROAD_STREET.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ROAD_TRUNK")]
        public static LayerCode? RoadTrunk
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ROAD_TRUNK.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SATELLITE")]
        public static LayerCode? Satellite
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SATELLITE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SATELLITE_GEOCOLOR")]
        public static LayerCode? SatelliteGeocolor
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SATELLITE_GEOCOLOR.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SATELLITE_INFRARED_COLOR")]
        public static LayerCode? SatelliteInfraredColor
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SATELLITE_INFRARED_COLOR.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SATELLITE_VISIBLE")]
        public static LayerCode? SatelliteVisible
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SATELLITE_VISIBLE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SATELLITE_WATER_VAPOR")]
        public static LayerCode? SatelliteWaterVapor
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SATELLITE_WATER_VAPOR.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SEA_SURFACE_TEMPERATURES")]
        public static LayerCode? SeaSurfaceTemperatures
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SEA_SURFACE_TEMPERATURES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SNOW")]
        public static LayerCode? Snow
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SNOW.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SNOW_DEPTH")]
        public static LayerCode? SnowDepth
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SNOW_DEPTH.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// STORMCELLS is one word in Java, so the managed name is Stormcells, not StormCells. The
        /// variants below add their suffix after it, for example StormcellsTracks.
        /// </summary>
        [Register("STORMCELLS")]
        public static LayerCode? Stormcells
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("STORMCELLS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("STORMCELLS_CONES")]
        public static LayerCode? StormcellsCones
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("STORMCELLS_CONES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("STORMCELLS_HEAT")]
        public static LayerCode? StormcellsHeat
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("STORMCELLS_HEAT.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("STORMCELLS_POSITIONS")]
        public static LayerCode? StormcellsPositions
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("STORMCELLS_POSITIONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("STORMCELLS_TRACKS")]
        public static LayerCode? StormcellsTracks
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("STORMCELLS_TRACKS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("STORMREPORTS")]
        public static LayerCode? Stormreports
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("STORMREPORTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("STORMREPORTS_HEAT")]
        public static LayerCode? StormreportsHeat
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("STORMREPORTS_HEAT.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// STORM_SURGE comes after STORMREPORTS_HEAT for the same character-code reason as
        /// PLACE_CITY after PLACES. The underscore after STORM makes it sort after the longer
        /// one-word names.
        /// </summary>
        [Register("STORM_SURGE")]
        public static LayerCode? StormSurge
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("STORM_SURGE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SULFUR_DIOXIDE")]
        public static LayerCode? SulfurDioxide
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SULFUR_DIOXIDE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// SWELL2_HEIGHTS keeps the digit attached to the word, giving Swell2Heights. It sorts
        /// before SWELL_HEIGHTS because a digit has a lower character code than an underscore.
        /// </summary>
        [Register("SWELL2_HEIGHTS")]
        public static LayerCode? Swell2Heights
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL2_HEIGHTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SWELL2_PARTICLES")]
        public static LayerCode? Swell2Particles
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL2_PARTICLES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SWELL2_PERIODS")]
        public static LayerCode? Swell2Periods
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL2_PERIODS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SWELL3_HEIGHTS")]
        public static LayerCode? Swell3Heights
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL3_HEIGHTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SWELL3_PARTICLES")]
        public static LayerCode? Swell3Particles
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL3_PARTICLES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SWELL3_PERIODS")]
        public static LayerCode? Swell3Periods
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL3_PERIODS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SWELL_HEIGHTS")]
        public static LayerCode? SwellHeights
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL_HEIGHTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SWELL_PARTICLES")]
        public static LayerCode? SwellParticles
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL_PARTICLES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("SWELL_PERIODS")]
        public static LayerCode? SwellPeriods
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("SWELL_PERIODS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TEMPERATURES")]
        public static LayerCode? Temperatures
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TEMPERATURES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// A digit that stands alone between underscores joins the words on both sides:
        /// TEMPERATURES_1_HOUR_CHANGE becomes Temperatures1HourChange, and
        /// TEMPERATURES_24_HOUR_CHANGE becomes Temperatures24HourChange.
        /// </summary>
        [Register("TEMPERATURES_1_HOUR_CHANGE")]
        public static LayerCode? Temperatures1HourChange
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TEMPERATURES_1_HOUR_CHANGE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TEMPERATURES_24_HOUR_CHANGE")]
        public static LayerCode? Temperatures24HourChange
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TEMPERATURES_24_HOUR_CHANGE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TIDE_HEIGHTS")]
        public static LayerCode? TideHeights
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TIDE_HEIGHTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// The TROPICAL_CYCLONES constants form the largest run of related names. Each one,
        /// including the _ARCHIVE and _INVESTS variants, is a separate static field read by its own
        /// key. Adding a variant therefore means adding both a Register name and a matching key
        /// string.
        /// </summary>
        [Register("TROPICAL_CYCLONES")]
        public static LayerCode? TropicalCyclones
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_ARCHIVE")]
        public static LayerCode? TropicalCyclonesArchive
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_ARCHIVE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_ARCHIVE_ICONS")]
        public static LayerCode? TropicalCyclonesArchiveIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_ARCHIVE_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_BREAK_POINTS")]
        public static LayerCode? TropicalCyclonesBreakPoints
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_BREAK_POINTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_FORECAST_ERROR_CONES")]
        public static LayerCode? TropicalCyclonesForecastErrorCones
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_FORECAST_ERROR_CONES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_FORECAST_LINES")]
        public static LayerCode? TropicalCyclonesForecastLines
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_FORECAST_LINES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_FORECAST_LINES_INVESTS")]
        public static LayerCode? TropicalCyclonesForecastLinesInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_FORECAST_LINES_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_FORECAST_POINTS")]
        public static LayerCode? TropicalCyclonesForecastPoints
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_FORECAST_POINTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_FORECAST_POINTS_INVESTS")]
        public static LayerCode? TropicalCyclonesForecastPointsInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_FORECAST_POINTS_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// TROPICAL_CYCLONES_FORECAST_POINT_ICONS, with singular POINT, is a different constant
        /// from TROPICAL_CYCLONES_FORECAST_POINTS. The two names differ in that one word, so check
        /// the key string carefully when editing either.
        /// </summary>
        [Register("TROPICAL_CYCLONES_FORECAST_POINT_ICONS")]
        public static LayerCode? TropicalCyclonesForecastPointIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_FORECAST_POINT_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_FORECAST_POINT_ICONS_INVESTS")]
        public static LayerCode? TropicalCyclonesForecastPointIconsInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_FORECAST_POINT_ICONS_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_ICONS")]
        public static LayerCode? TropicalCyclonesIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_INVESTS")]
        public static LayerCode? TropicalCyclonesInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_INVESTS_ICONS")]
        public static LayerCode? TropicalCyclonesInvestsIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_INVESTS_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_NAMES")]
        public static LayerCode? TropicalCyclonesNames
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_NAMES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_NAMES_ARCHIVE")]
        public static LayerCode? TropicalCyclonesNamesArchive
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_NAMES_ARCHIVE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_NAMES_INVESTS")]
        public static LayerCode? TropicalCyclonesNamesInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_NAMES_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_POSITIONS")]
        public static LayerCode? TropicalCyclonesPositions
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_POSITIONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_POSITIONS_INVESTS")]
        public static LayerCode? TropicalCyclonesPositionsInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_POSITIONS_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// The same singular-plural pairing appears here: TROPICAL_CYCLONES_POSITION_ICONS and
        /// TROPICAL_CYCLONES_POSITIONS are separate fields. The _INVESTS form of each also has its
        /// own key.
        /// </summary>
        [Register("TROPICAL_CYCLONES_POSITION_ICONS")]
        public static LayerCode? TropicalCyclonesPositionIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_POSITION_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_POSITION_ICONS_INVESTS")]
        public static LayerCode? TropicalCyclonesPositionIconsInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_POSITION_ICONS_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_TRACK_LINES")]
        public static LayerCode? TropicalCyclonesTrackLines
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_LINES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_TRACK_LINES_ARCHIVE")]
        public static LayerCode? TropicalCyclonesTrackLinesArchive
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_LINES_ARCHIVE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_TRACK_LINES_INVESTS")]
        public static LayerCode? TropicalCyclonesTrackLinesInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_LINES_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_TRACK_POINTS")]
        public static LayerCode? TropicalCyclonesTrackPoints
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_POINTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_TRACK_POINTS_ARCHIVE")]
        public static LayerCode? TropicalCyclonesTrackPointsArchive
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_POINTS_ARCHIVE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_TRACK_POINTS_INVESTS")]
        public static LayerCode? TropicalCyclonesTrackPointsInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_POINTS_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// TRACK_POINT_ICONS and TRACK_POINTS follow the same pattern. The _ARCHIVE and _INVESTS
        /// suffixes come after ICONS, so the Java name ends TRACK_POINT_ICONS_ARCHIVE and not
        /// TRACK_POINTS_ARCHIVE_ICONS.
        /// </summary>
        [Register("TROPICAL_CYCLONES_TRACK_POINT_ICONS")]
        public static LayerCode? TropicalCyclonesTrackPointIcons
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_POINT_ICONS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_TRACK_POINT_ICONS_ARCHIVE")]
        public static LayerCode? TropicalCyclonesTrackPointIconsArchive
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_POINT_ICONS_ARCHIVE.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("TROPICAL_CYCLONES_TRACK_POINT_ICONS_INVESTS")]
        public static LayerCode? TropicalCyclonesTrackPointIconsInvests
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("TROPICAL_CYCLONES_TRACK_POINT_ICONS_INVESTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("ULTRAVIOLET_INDEX")]
        public static LayerCode? UltravioletIndex
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("ULTRAVIOLET_INDEX.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("VISIBILITY")]
        public static LayerCode? Visibility
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("VISIBILITY.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("WATER")]
        public static LayerCode? Water
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WATER.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Field names are matched in full, not by prefix. WATERWAY_LAKE_RIVER_BOUNDARIES is read
        /// from its own field and has no link in the lookup to WATER above.
        /// </summary>
        [Register("WATERWAY_LAKE_RIVER_BOUNDARIES")]
        public static LayerCode? WaterwayLakeRiverBoundaries
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WATERWAY_LAKE_RIVER_BOUNDARIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("WATERWAY_OCEAN_BOUNDARIES")]
        public static LayerCode? WaterwayOceanBoundaries
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WATERWAY_OCEAN_BOUNDARIES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("WAVE_HEIGHTS")]
        public static LayerCode? WaveHeights
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WAVE_HEIGHTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("WAVE_PARTICLES")]
        public static LayerCode? WaveParticles
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WAVE_PARTICLES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("WAVE_PERIODS")]
        public static LayerCode? WavePeriods
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WAVE_PERIODS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("WIND_CHILL")]
        public static LayerCode? WindChill
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WIND_CHILL.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("WIND_GUSTS")]
        public static LayerCode? WindGusts
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WIND_GUSTS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        [Register("WIND_PARTICLES")]
        public static LayerCode? WindParticles
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WIND_PARTICLES.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// This is the last constant property. After it come the static valueOf and values methods
        /// that the Java enum provides, which give lookup by name and the full list of constants.
        /// </summary>
        [Register("WIND_SPEEDS")]
        public static LayerCode? WindSpeeds
        {
            get => GetObject<LayerCode>(_members.StaticFields.GetObjectValue("WIND_SPEEDS.Lcom/xweather/mapsgl/weather/LayerCode;").Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Looks up a constant by its exact Java name through the enum's static valueOf, and the
        /// name is case-sensitive. ValueOf("WIND_SPEEDS") returns the same Java constant that
        /// WindSpeeds reads, but ValueOf("WindSpeeds") matches no constant. For a name that matches
        /// none, a Java enum's valueOf throws IllegalArgumentException, which reaches the caller as
        /// a Java exception.
        /// </summary>
        [Register("valueOf", "(Ljava/lang/String;)Lcom/xweather/mapsgl/weather/LayerCode;", "")]
        public static unsafe LayerCode? ValueOf(string p0)
        {
            // Creates a Java string as a local reference. It must be freed, which the finally
            // block does even if the call throws.
            var native_p0 = JNIEnv.NewString(p0);
            try
            {
                // One JNI argument slot on the stack, matching the single String parameter in the
                // descriptor. The slot count must equal the parameter count for the call to read
                // its argument correctly.
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // Passes the raw string reference, so the Java method sees the same string object
                // that was created above.
                __args[0] = new JniArgumentValue(native_p0);
                // If the Java side throws, the exception propagates from here, and the finally
                // block still runs.
                var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/xweather/mapsgl/weather/LayerCode;", __args);
                // The result is adopted as in the getters above. For a matching name it wraps the
                // same Java object the matching property reads, since a Java enum has exactly one
                // object per constant.
                return GetObject<LayerCode>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // The reference is deleted here rather than transferred because NewString created
                // it in this method and only lent it to the call. No wrapper owns it.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Returns every constant as a managed array, in the declaration order that Java's values()
        /// uses. Each call builds a new array, so changing its elements affects neither the enum
        /// nor later calls.
        /// </summary>
        [Register("values", "()[Lcom/xweather/mapsgl/weather/LayerCode;", "")]
        public static unsafe LayerCode?[]? Values()
        {
            try
            {
                // Static call with no arguments. The result is a local reference to a Java array
                // of LayerCode objects.
                var __rm = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/xweather/mapsgl/weather/LayerCode;", null);
                // GetArray builds a managed array, wrapping each element as a LayerCode, and with
                // TransferLocalRef releases the array's local reference. The cast is needed
                // because GetArray returns the general Array type.
                return (LayerCode?[]?)JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(LayerCode));
            }
            finally
            {
            }
        }
    }
}
