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
    /// Hashes only the collapse flag and the section, as groups equal through both having
    /// generated Ids differ in Id.
    /// </summary>
    public override int GetHashCode()
    {
        return (IsCollapsableAndExpadable.GetHashCode() + Section?.GetHashCode()) ?? 0;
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
