/*
 * Tells the Android runtime which managed types stand for Java classes in two Java packages.
 * RegisterPackages gives TypeManager the package prefixes with one lookup function each, which the
 * runtime calls with a JNI class name from that package. Each function builds its
 * "javaName:managedName" table on first use and passes it to Lookup, which returns the managed
 * Type or null when the name is not listed.
 */
using System;
using Android.Runtime;

namespace Java.Interop
{
	internal class __TypeRegistrations {
		
		static string[] package_com_xiaofeng_flowlayoutmanager_mappings;
		static string[] package_com_xiaofeng_flowlayoutmanager_cache_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages(
				new[] {
					"com/xiaofeng/flowlayoutmanager",
					"com/xiaofeng/flowlayoutmanager/cache",
				}, new System.Converter<string, Type>[] {
					lookup_com_xiaofeng_flowlayoutmanager_package,
					lookup_com_xiaofeng_flowlayoutmanager_cache_package,
				}
			);
		}
		
		/// <summary>
		/// Type.GetType with a computed name raises trimming warning IL2057, which this attribute
		/// suppresses.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2057")]
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			var t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null)
				return null;
			return Type.GetType (t);
		}

		static global::System.Type lookup_com_xiaofeng_flowlayoutmanager_package (string klass)
		{
			if (package_com_xiaofeng_flowlayoutmanager_mappings == null) {
				// Entries are kept in ascending Java-name order, which the binary search in
				// LookupTypeMapping relies on; insert new ones in order.
				package_com_xiaofeng_flowlayoutmanager_mappings = new string[] {
					"com/xiaofeng/flowlayoutmanager/Alignment:FlowLayout.Alignment",
					"com/xiaofeng/flowlayoutmanager/FlowLayoutManager:FlowLayout.FlowLayoutManager",
					"com/xiaofeng/flowlayoutmanager/FlowLayoutOptions:FlowLayout.FlowLayoutOptions",
					"com/xiaofeng/flowlayoutmanager/LayoutContext:FlowLayout.LayoutContext",
					"com/xiaofeng/flowlayoutmanager/LayoutHelper:FlowLayout.LayoutHelper",
					"com/xiaofeng/flowlayoutmanager/LayoutManagerAppender:FlowLayout.LayoutManagerAppender",
				};
			}
			return Lookup (package_com_xiaofeng_flowlayoutmanager_mappings, klass);
		}

		static global::System.Type lookup_com_xiaofeng_flowlayoutmanager_cache_package (string klass)
		{
			if (package_com_xiaofeng_flowlayoutmanager_cache_mappings == null) {
				package_com_xiaofeng_flowlayoutmanager_cache_mappings = new string[] {
					"com/xiaofeng/flowlayoutmanager/cache/CacheHelper:FlowLayout.Cache.CacheHelper",
					"com/xiaofeng/flowlayoutmanager/cache/Line:FlowLayout.Cache.Line",
				};
			}
			return Lookup (package_com_xiaofeng_flowlayoutmanager_cache_mappings, klass);
		}
	}
}
