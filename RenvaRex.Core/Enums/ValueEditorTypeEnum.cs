/*
 * Names the kinds of value editor or keyboard an input can use. Values are implicit and start at
 * 0, so default(ValueEditorTypeEnum) is DecimalPad, not Default.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;

namespace RenvaRex.Core.Enums
{
    /// <summary>
    /// Enum of possible value editor types.
    /// </summary>
    public enum ValueEditorTypeEnum
    {
        DecimalPad,
        Default,
        EmailAddress,
        NamePhonePad,
        NumberPad,
        NumbersAndPunctuation,
        PhonePad,
        Twitter,
        Url,
        WebSearch,
        DatePicker,
        StringPicker,
        Custom,
        DefaultTitleCase,
        None
    }
}
