/*
 * Two image size choices: Normal and Large.
 */
namespace RenvaRex.Core.ViewModels.Components;

public enum AMVImageSize
{
    Normal,
    Large
}
