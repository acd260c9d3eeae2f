/*
 * Six skill levels valued 2 to 7, so no member is 0 or 1 and default(FishingSkillLevel) matches
 * none; member names use underscores, while the display keys drop them.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum FishingSkillLevel
	{
		[EnumDisplay(Display = "FishingSkillLevel_Beginner")]
		Beginner = 2,
		[EnumDisplay(Display = "FishingSkillLevel_JuniorAngler")]
		Junior_Angler = 3,
		[EnumDisplay(Display = "FishingSkillLevel_AdvancedAngler")]
		Advanced_Angler = 4,
		[EnumDisplay(Display = "FishingSkillLevel_ExtremeAngler")]
		Extreme_Angler = 5,
		[EnumDisplay(Display = "FishingSkillLevel_ProfessionalCompetitive")]
		Professional_Competitive = 6,
		[EnumDisplay(Display = "FishingSkillLevel_ProfessionalGuide")]
		Professional_Guide = 7
	}
}
