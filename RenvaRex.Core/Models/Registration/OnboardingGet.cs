namespace RenvaRex.Core.Models.Registration;

/// <summary>
/// Server answer for onboarding: the next step to show (null when done), the total step count and
/// analytics events to track.
/// </summary>
public class OnboardingGet
{
    public OnboardingStepGet NextStep { get; set; }
    public int? TotalSteps { get; set; }
    public Event[] Events { get; set; }

    public class Event
    {
        public string Name { get; set; }
        public Property[] Properties { get; set; }
    }

    public class Property
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
