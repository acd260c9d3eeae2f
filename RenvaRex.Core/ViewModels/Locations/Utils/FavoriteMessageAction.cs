/*
 * Whether a favorite was added or removed; Added is the default value.
 */
using RenvaRex.Core.Messages;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Locations.Utils;

public enum FavoriteMessageAction
{
    Added,
    Removed
}
