/*
 * Supplies MvvmCross with the app's resource type. Find returns the runtime type of this subclass
 * of the generated designer Resource, and its nested Styleable copies two styleable values out of
 * the designer's own Styleable through reflection.
 */
using System;
using System.Reflection;
using MvvmCross.Platforms.Android.Binding.ResourceHelpers;
using _Microsoft.Android.Resource.Designer;

namespace RenvaRex.Droid.Common.CustomMvx
{
    public class FAAppResourceTypeFinder : _Microsoft.Android.Resource.Designer.Resource, IMvxAppResourceTypeFinder
    {
        public Type Find()
        {
            // GetType reports the runtime type, which carries the copied Styleable members next to
            // the inherited designer members.
            return GetType();
        }

        public class Styleable
        {
            // Use reflection to access Styleable since it's nested inside _Microsoft.Android.Resource.Designer.Resource
            public static int[] MvxRecyclerView;
            public static int MvxRecyclerView_MvxTemplateSelector;

            /// <summary>
            /// Runs once, before either field is first read; if the nested type or a property is
            /// missing, the null result throws and type initialization fails.
            /// </summary>
            static Styleable()
            {
                var styleableType = typeof(_Microsoft.Android.Resource.Designer.Resource).GetNestedType("Styleable");
                MvxRecyclerView = (int[])styleableType.GetProperty("MvxRecyclerView").GetValue(null);
                MvxRecyclerView_MvxTemplateSelector = (int)styleableType.GetProperty("MvxRecyclerView_MvxTemplateSelector").GetValue(null);
            }
        }
    }
}
