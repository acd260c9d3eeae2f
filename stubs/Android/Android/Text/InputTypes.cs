// Stand-in for Mono.Android (no Android workload here): Android.Text.InputTypes.

namespace Android.Text;

[Flags]
public enum InputTypes
{
    ClassText = 1,
    ClassPhone = 3,
    TextVariationEmailAddress = 32,
    TextVariationPassword = 128,
    TextVariationVisiblePassword = 144,
    TextFlagCapSentences = 16384,
}
