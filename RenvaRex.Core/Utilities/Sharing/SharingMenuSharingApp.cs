/*
 * Declares a class with no members, fields or behavior of its own.
 */
using MvvmCross.Commands;
using System.Net.Http;
using RenvaRex.Core.Utilities.Messages;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.Utilities.Sharing
{
    public class SharingMenuSharingApp
    {
    }
}
