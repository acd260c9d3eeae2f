using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenvaRex.Core.Models.Registration;

/// <summary>
/// Reads an onboarding step into the subtype its Type names (option selection or fishing region
/// selection); a step of another type stays a plain OnboardingStepGet. Writing uses the default
/// serialization.
/// </summary>
public class OnboardingStepGetConverter : JsonConverter
{
    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType) => objectType == typeof(OnboardingStepGet);

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
            return null;

        var json = JObject.Load(reader);
        OnboardingStepGet step = json.GetValue(nameof(OnboardingStepGet.Type), StringComparison.OrdinalIgnoreCase)?.ToObject<OnboardingStepType?>(serializer) switch
        {
            OnboardingStepType.OptionSelection => new OptionSelectionStepGet(),
            OnboardingStepType.FishingRegionSelection => new FishingRegionSelectionStepGet(),
            _ => new OnboardingStepGet(),
        };
        serializer.Populate(json.CreateReader(), step);
        return step;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        => throw new NotSupportedException();
}
