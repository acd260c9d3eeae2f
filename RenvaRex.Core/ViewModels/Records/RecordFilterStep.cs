/*
 * The steps of record filtering; StartAll is the first member, so it is the default.
 */
namespace RenvaRex.Core.ViewModels.Records;

public enum RecordFilterStep
{
    StartAll,
    StartIGFA,
    TabsPredefined,
    TabsCategory,
    Organizations,
    States,
    Species,
    Waters,
    EndNavigateToSpecies,
    EndNavigateToWaters,
}
