/*
 * Holds one map toolbar button: its appearance, its group and priority behaviour, and an optional
 * command. When built with an appearance producer, Refresh reads the appearance again and raises
 * PropertyChanged only for the parts that changed, using the Visibility or Style key. Two items
 * are equal only when Id, Appearance, Behaviour and Group all match.
 */
using System.ComponentModel;
using System.Windows.Input;

using RenvaRex.Core.Models;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public class MapToolbarItem : IId, INotifyPropertyChanged
{
    /// <summary>
    /// Evaluates to "Style"; it is raised when either the image or the style differs.
    /// </summary>
    public const string STYLE_KEY = nameof(MapToolbarItemAppearance.Style);
    public const string VISIBILITY_KEY = "Visibility";

    public string Id { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;

    public MapToolbarItemBehaviour Behaviour { get; set; }

    public MapToolbarItemAppearance Appearance { get; set; }

    public ICommand Command { get; set; }

    public Func<MapToolbarItemAppearance> UpdatesProducer { get; set; }

    internal MapToolbarGroup Group => Behaviour.Group;

    public MapToolbarItem()
    {
        Behaviour = new MapToolbarItemBehaviour();
    }

    public MapToolbarItem(Func<MapToolbarItemAppearance> updatesProducer)
    {
        UpdatesProducer = updatesProducer;
        // The producer is invoked once here so Appearance is set before the first Refresh.
        Appearance = updatesProducer.Invoke();
        Behaviour = new MapToolbarItemBehaviour();
    }

    public MapToolbarItem(
        string imageName,
        string label = null,
        MapToolbarItemStyle? style = null,
        MapToolbarItemBehaviour behaviour = null,
        bool isVisible = true)
    {
        Behaviour = behaviour ?? new MapToolbarItemBehaviour();
        Appearance = new MapToolbarItemAppearance
        {
            Image = imageName,
            Label = label,
            Style = style ?? new MapToolbarItemStyle(),
            IsVisible = isVisible,
        };
    }

    public void Refresh()
    {
        var appearance = UpdatesProducer?.Invoke();

        // Without a producer there is nothing to compare, so the item is left as it is.
        if (!appearance.HasValue)
        {
            return;
        }

        var previous = Appearance;
        Appearance = appearance.Value;

        if (appearance.Value.IsVisible != previous.IsVisible)
        {
            RefreshVisibility();
        }

        // Style is a record struct, so this compares its fields; a change to Label alone raises no
        // event.
        if (appearance.Value.Image != previous.Image ||
            appearance.Value.Style != previous.Style)
        {
            RefreshVisual();
        }
    }

    void RefreshVisibility()
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(VISIBILITY_KEY));
    }

    void RefreshVisual()
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(STYLE_KEY));
    }

    public override int GetHashCode()
    {
        if (Id == null)
        {
            // With no Id, the hash draws on Appearance and Behaviour instead.
            return Appearance.GetHashCode() + Behaviour?.GetHashCode() ?? Group?.GetHashCode() ?? 0;
        }

        return Id.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj is not MapToolbarItem itemToCompare)
        {
            return false;
        }

        // string.Equals accepts nulls, so two items without an Id pass this check and are compared
        // by their other parts.
        if (!string.Equals(itemToCompare.Id, Id))
        {
            return false;
        }

        if (!itemToCompare.Appearance.Equals(Appearance))
        {
            return false;
        }

        if (!itemToCompare.Behaviour.Equals(Behaviour))
        {
            return false;
        }

        if (!itemToCompare.Group.Equals(Group))
        {
            return false;
        }

        return true;
    }
}
