/*
 * An Android FrameLayout that shows a vertical map toolbar made of icon buttons, optional text
 * labels, collapse/expand buttons and group backgrounds. Each constructor creates a shared items
 * manager with this view as its host. The manager holds the item list, the grouping and the label
 * state, and it calls back into the Create*AndInstall methods to get child views; the toolbar
 * properties and the visibility event simply forward to it. Clicks flow back out through
 * OnButtonClicked and into the manager. After NotifyItemsChanged, OnLayout stacks each section and
 * group top to bottom in a single column at the left or right edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using AndroidX.Transitions;
using RenvaRex.Core.ViewModels.Maps.Components;
using RenvaRex.Droid.Utilities.Extensions;
using Color = Android.Graphics.Color;
using Math = System.Math;
using Object = Java.Lang.Object;

namespace RenvaRex.Droid.Views.Maps.Controls
{
    /// <summary>
    /// Carries the toolbar item, its id and the view that was made for it, for the created and
    /// clicked events.
    /// </summary>
    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(string id, View view, MapToolbarItem item)
        {
            Item = item;
            View = view;
            Id = id;
        }

        public MapToolbarItem Item { get; }
        public View View { get; }
        public string Id { get; }
    }

    public class MapToolbarView : FrameLayout, MapToolbarItemsManager<MapToolbarItemView, MapToolbarItemLabelView, MapToolbarCollapseView, MapToolbarBaseView>.IMapToolbarItemsHostView
    {
        /// <summary>
        /// With the default RightToLeft, the column sits at the right edge and labels open to its
        /// left.
        /// </summary>
        public MapToolbarDirection Direction { get; set; } = MapToolbarDirection.RightToLeft;

        /// <summary>
        /// Each constructor runs Initialize before it builds this manager, so the pixel sizes are
        /// already set when the manager is created. The forwarding members below use the manager,
        /// so they are only valid once construction has finished.
        /// </summary>
        readonly MapToolbarItemsManager<MapToolbarItemView, MapToolbarItemLabelView, MapToolbarCollapseView, MapToolbarBaseView> _manager;
        public IEnumerable<MapToolbarItem> ToolbarItems
        {
            get => _manager.ToolbarItems;
            set => _manager.ToolbarItems = value;
        }

        public bool AllowLabels
        {
            get => _manager.AllowLabels;
            set => _manager.AllowLabels = value;
        }

        public event EventHandler<ToolbarItemsEventArgs> OnItemVisibilityChanged
        {
            add => _manager.OnItemsVisibilityChanged += value;
            remove => _manager.OnItemsVisibilityChanged -= value;
        }

        /// <summary>
        /// This is the view's current Height in pixels, so it stays zero until Android has laid the
        /// view out.
        /// </summary>
        public double AvailableHeight => Height;
        /// <summary>
        /// These are pixel sizes, converted from dp once in Initialize and never changed
        /// afterwards.
        /// </summary>
        public int IconSize { get; private set; }
        public int LabelWidth { get; private set; }
        public int LabelPadding { get; private set; }
        public int GroupMargin { get; private set; }

        /// <summary>
        /// OnButtonCreated is raised with this toolbar as sender, while OnButtonClicked is raised
        /// with the clicked button as sender.
        /// </summary>
        public event EventHandler<ButtonEventArgs> OnButtonCreated;
        public event EventHandler<ButtonEventArgs> OnButtonClicked;

        /// <summary>
        /// Android uses this JNI constructor when it wraps an existing Java object; it sets up the
        /// same state as the other constructors.
        /// </summary>
        public MapToolbarView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
            _manager = new MapToolbarItemsManager<MapToolbarItemView, MapToolbarItemLabelView, MapToolbarCollapseView, MapToolbarBaseView>(this);
        }

        public MapToolbarView(Context context) : base(context)
        {
            Initialize();
            _manager = new MapToolbarItemsManager<MapToolbarItemView, MapToolbarItemLabelView, MapToolbarCollapseView, MapToolbarBaseView>(this);
        }
        public MapToolbarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
            _manager = new MapToolbarItemsManager<MapToolbarItemView, MapToolbarItemLabelView, MapToolbarCollapseView, MapToolbarBaseView>(this);
        }
        public MapToolbarView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
            _manager = new MapToolbarItemsManager<MapToolbarItemView, MapToolbarItemLabelView, MapToolbarCollapseView, MapToolbarBaseView>(this);
        }

        /// <summary>
        /// Turning off child clipping lets labels draw outside the toolbar's bounds, because
        /// OnLayout can place them beyond the column, for example to the left of x when the
        /// direction is RightToLeft. The sizes are 48dp icons, 142dp labels, a 16dp gap between
        /// groups and 12dp of label padding.
        /// </summary>
        void Initialize()
        {
            this.SetClipChildren(false);
            IconSize = 48.Dp2Pixel();
            LabelWidth = 142.Dp2Pixel();
            GroupMargin = 16.Dp2Pixel();
            LabelPadding = 12.Dp2Pixel();
        }

        /// <summary>
        /// Builds one square icon button for a toolbar item, adds it as a child and returns it to
        /// the manager, which keeps the view.
        /// </summary>
        public MapToolbarItemView CreateAndInstall(MapToolbarItem item)
        {
            var button = new MapToolbarItemView(Context)
            {
                LayoutParameters = new LayoutParams(IconSize, IconSize),
                Clickable = true,
                Focusable = true,
                ContentDescription = "Toolbar_" + item.Id,
            };

            button.Click += (sender, args) =>
            {
                // Outside listeners hear about the click before the manager reacts to it.
                OnButtonClicked?.Invoke(button, new ButtonEventArgs(item.Id, button, item));
                _manager.ItemClicked(item);
            };
            AddView(button);
            button.ToolbarItem = item;
            button.Measure(IconSize, IconSize);
            OnButtonCreated?.Invoke(this, new ButtonEventArgs(item.Id, button, item));
            return button;
        }

        /// <summary>
        /// Labels are sized LabelWidth by IconSize and cannot be clicked, so taps only reach the
        /// icon buttons.
        /// </summary>
        public MapToolbarItemLabelView CreateLabelAndInstall(MapToolbarItem item)
        {
            MapToolbarItemLabelView label = new MapToolbarItemLabelView(Context){
                LayoutParameters = new LayoutParams(LabelWidth, IconSize),
                Clickable = false,
                Focusable = false,
            };
            AddView(label);
            label.ToolbarItem = item;
            label.Measure(LabelWidth, IconSize);
            return label;
        }

        /// <summary>
        /// Each click asks the manager to toggle the collapsed state of the group that owns this
        /// button.
        /// </summary>
        public MapToolbarCollapseView CreateCollapseAndInstall()
        {
            var button = new MapToolbarCollapseView(Context){
                LayoutParameters = new LayoutParams(IconSize, IconSize),
                Clickable = true,
                Focusable = true,
                ContentDescription = "Toolbar_CollapseExpand",
            };
            button.Click += (sender, args) =>
            {
                _manager.ToggleGroupCollapse(button);
            }; 
            
            AddView(button);
            button.Measure(IconSize, IconSize);
            return button;
        }
        /// <summary>
        /// The background is inserted at child index 0, so it draws beneath every other toolbar
        /// child.
        /// </summary>
        public MapToolbarBaseView CreateBackgroundAndInstall()
        {
            MapToolbarBaseView background = new MapToolbarBaseView(Context){
                LayoutParameters = new LayoutParams(IconSize, IconSize),
                Clickable = true,
                Focusable = true,
            };
            AddView(background, 0);
            return background;
        }

        /// <summary>
        /// Removes only backgrounds and labels; item buttons and collapse buttons stay attached.
        /// ToList takes a snapshot first, because GetViews reads children by index and removing
        /// them during that enumeration would skip some.
        /// </summary>
        public void RemoveAllMapViews()
        {
            foreach (var child in GetViews().Where(c => c is MapToolbarBaseView || c is MapToolbarItemLabelView).ToList())
            {
                RemoveView(child);
                child.Dispose();
            }
        }

        /// <summary>
        /// Does nothing while the view is detached. With reset, it lays out at once and tells the
        /// manager straight away. Otherwise it animates the relayout with a 300 ms AutoTransition
        /// and tells the manager after 310 ms, so the callback arrives once the transition is done.
        /// </summary>
        public void NotifyItemsChanged(bool reset)
        {
            if (Parent == null || WindowToken == null) return;
            if (reset)
            {
                RequestLayout();
                _manager.NotifyAnimationsFinished();
                return;
            }

            var transitionMs = 300;
            TransitionManager.BeginDelayedTransition(this, new AutoTransition().SetDuration(transitionMs));
            RequestLayout();
            PostDelayed(() => _manager.NotifyAnimationsFinished(), transitionMs + 10);
        }

        /// <summary>
        /// Positions every child from the manager's current grouping using this view's own Width
        /// and Height; the rectangle arguments are not used.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            try
            {
                // The result decides whether, at the end of this pass, children left out of this
                // layout are made invisible.
                var sizeChanged = _manager.RelayoutIfNeeded();
                var sections = _manager.CurrentGrouping?.ToList() ?? new List<MapToolbarItemsManager<MapToolbarItemView, MapToolbarItemLabelView, MapToolbarCollapseView, MapToolbarBaseView>.Section>();
                // Example: two sections 200 px and 100 px tall with a GroupMargin of 32 px give a
                // total of 332. With a Height of 800, extraSpace is 468 and each section gets 234
                // px.
                var totalHeight = sections.Sum(c => c.TotalHeight(this)) + Math.Max(0, sections.Count - 1) * GroupMargin;
                var extraSpace = Math.Max(0, Height - totalHeight);
                var extraPerSection = sections.Count == 0 ? 0 : extraSpace / sections.Count;
                // Example: with a Width of 200 and an IconSize of 96, a RightToLeft column starts
                // at x = 104.
                var x = Direction == MapToolbarDirection.LeftToRight ? 0 : Width - IconSize;
                var y = 0;
                var visibleViews = new List<View>();
                foreach (var section in sections)
                {
                    // Space before a section: Start adds none, End adds its whole share, Middle
                    // adds half. The matching switch after the section adds the rest, so every
                    // section uses exactly extraPerSection beyond its own height.
                    y += section.Alignment switch
                    {
                        MapToolbarSectionAlignment.Start => 0,
                        MapToolbarSectionAlignment.End => extraPerSection,
                        MapToolbarSectionAlignment.Middle => extraPerSection / 2,
                        _ => 0
                    };
                    foreach (var group in section.Groups)
                    {
                        var count = group.VisibleItems.Count;
                        var groupTop = y;
                        for (var i = 0; i < count; i++)
                        {
                            var holder = group.VisibleItems[i];
                            var button = holder.View;
                            var label = holder.Label;
                            button.Visibility = ViewStates.Visible;
                            label.Visibility = ViewStates.Visible;
                            button.Layout(x, y, x + IconSize, y + IconSize);
                            button.SetGrouping(true, true);
                            // Labels slide out away from the edge: to the right of x when the
                            // toolbar runs left to right, and to the left of the button otherwise,
                            // always LabelPadding away from the button.
                            if (Direction == MapToolbarDirection.LeftToRight)
                                label.Layout(x + IconSize + LabelPadding, y, x + IconSize + LabelPadding + LabelWidth, y + IconSize);
                            else
                                label.Layout(x - LabelWidth - LabelPadding, y, x - LabelPadding, y + IconSize);

                            visibleViews.Add(button);
                            visibleViews.Add(label);

                            BringChildToFront(button);
                            // Labels appear in a cascade, 35 ms apart: the third label (i = 2)
                            // waits 70 ms.
                            label.SetVisibility(_manager.DisplayLabels, TimeSpan.FromMilliseconds(35 * i));
                            y += IconSize;
                        }

                        // Items not shown this pass, found by checking that their button is not
                        // already in visibleViews, get their labels hidden in reverse order 20 ms
                        // apart. Their buttons are all placed in the single slot below the last
                        // visible item without moving y, so they overlap there, and the visible
                        // buttons were brought to the front above them.
                        int l = 0;
                        foreach (var holder in group.AllItems.Where(c => !visibleViews.Contains(c.View)).Reverse())
                        {
                            holder.Label.SetVisibility(false, TimeSpan.FromMilliseconds(20 * l++), TimeSpan.FromMilliseconds(200));
                            holder.View.Layout(x, y, x + IconSize, y + IconSize);
                            holder.View.SetGrouping(true, true);
                        }

                        // The collapse button takes one slot below the visible items, and only
                        // when its holder returns a view.
                        if (group.ShowCollapseButton)
                        {
                            var button = group.CollapseButtonViewHolder?.GetViewOrCreate();
                            if (button != null)
                            {
                                button.Layout(x, y, x + IconSize, y + IconSize);
                                button.IsCollapsed = group.IsCollapsed;
                                button.Visibility = ViewStates.Visible;
                                visibleViews.Add(button);
                                y += IconSize;
                            }
                        }

                        // The background stretches from the group's first slot down to the current
                        // y, covering the visible items and the collapse button but not the margin
                        // added next.
                        var background = group.BackgroundViewHolder?.GetViewOrCreate();
                        if (background != null)
                        {
                            background.Layout(x, groupTop, x + IconSize, y);
                            background.Visibility = ViewStates.Visible;
                            visibleViews.Add(background);
                        }
                        // Every group is followed by GroupMargin, including the last group in a
                        // section.
                        y += GroupMargin;
                    }
                    y += section.Alignment switch
                    {
                        MapToolbarSectionAlignment.Start => extraPerSection,
                        MapToolbarSectionAlignment.End => 0,
                        MapToolbarSectionAlignment.Middle => extraPerSection / 2,
                        _ => 0
                    };
                }

                // Only when the manager reports a size change are children missing from
                // visibleViews, such as the stacked buttons of hidden items, made invisible.
                if (sizeChanged)
                {
                    foreach (var wtf in GetViews().Except(visibleViews))
                        wtf.Visibility = ViewStates.Invisible;
                }
            }
            catch (Exception e)
            {
                // Any exception during layout is caught and its message dropped, so children stay
                // wherever the interrupted pass left them.
                var uh = e.Message;
            }
        }

        public void HideLabels() { _manager.HideLabels(); }
        
        /// <summary>
        /// Reads children lazily by index, so it reflects the ChildCount at each step rather than a
        /// fixed copy.
        /// </summary>
        IEnumerable<View> GetViews()
        {
            for (int i = 0; i < ChildCount; i++)
            {
                yield return GetChildAt(i);
            }
        }

        /// <summary>
        /// Looks up the view for an item id through the manager's visible views.
        /// </summary>
        public View ViewForItem(string id)
        {
            return _manager.VisibleViewWithId(id);
        }
    }
}
