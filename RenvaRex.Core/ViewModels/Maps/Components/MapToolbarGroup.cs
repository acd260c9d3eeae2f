namespace RenvaRex.Core.ViewModels.Maps.Components;

public class MapToolbarGroup
{
    /// <summary>
    /// Cleared by the Id setter; two groups that both still carry a generated Id compare equal on
    /// that part even though their Ids differ.
    /// </summary>
    private bool _isRandom = true;
    private string _id = Guid.NewGuid().ToString();

    public string Id
    {
        get => _id;
        set
        {
            _id = value;
            _isRandom = false;
        }
    }

    public MapToolbarSection Section { get; set; } = MapToolbarSection.TopSection;

    public bool IsCollapsableAndExpadable { get; set; }

    /// <summary>
    /// Hashes only the Id, except for a generated Id: groups that are equal through both having
    /// generated Ids hash by their flag and section alike.
    /// </summary>
    public override int GetHashCode()
    {
        if (Id == null || _isRandom)
        {
            return (IsCollapsableAndExpadable.GetHashCode() + Section?.GetHashCode()) ?? 0;
        }
        else
        {
            return Id.GetHashCode();
        }
    }

    public override bool Equals(object obj)
    {
        var sectionToCompare = obj as MapToolbarGroup;

        if (sectionToCompare == null)
        {
            return false;
        }

        // Assigning any Id, even one that matches a generated value, stops the generated-Id match
        // for this group.
        return
            (sectionToCompare.Id.Equals(Id) || (sectionToCompare._isRandom && _isRandom)) &&
            sectionToCompare.IsCollapsableAndExpadable.Equals(IsCollapsableAndExpadable) &&
            sectionToCompare.Section.Equals(Section);
    }
}
