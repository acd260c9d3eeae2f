/*
 * Gives a banner command: Show or Hide.
 */
namespace RenvaRex.Core.Services;

public enum BannerAction
{
	Show,
	Hide
}
