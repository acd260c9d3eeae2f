/*
 * Media selection options that also carry the medias that are already chosen.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Medias.Helpers;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.Medias;
public class MediaPickerOptions : MediaSelectOptions
{
    public IEnumerable<Media> CurrentMedias { get; set; }
}
