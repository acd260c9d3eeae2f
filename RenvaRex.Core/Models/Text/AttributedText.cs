using System.Collections.Generic;
using System.Linq;
using System.Text;
using RenvaRex.Core.Models.Angler;

namespace RenvaRex.Core.Models.Text;

/// <summary>
/// Display text made of runs of plain text and inline badge images. It converts to and from string,
/// so plain text can be used wherever attributed text is expected.
/// </summary>
public class AttributedText
{
    private readonly List<object> _parts = new List<object>();

    public AttributedText()
    {
    }

    public AttributedText(string text)
    {
        if (text != null)
            _parts.Add(text);
    }

    public static AttributedText Empty => new AttributedText();

    /// <summary>
    /// The runs in order; each is a string, a <see cref="TextImagesEnum"/> badge or an inline <see cref="IMediaText"/> image.
    /// </summary>
    public IReadOnlyList<object> Parts => _parts;

    /// <summary>
    /// True when there is at most one run and it is plain text.
    /// </summary>
    public bool IsSingleString => _parts.Count <= 1 && _parts.All(p => p is string);

    /// <summary>
    /// The name followed by the badge its membership levels earn, if any.
    /// </summary>
    public static AttributedText FromLevels(string name, MembershipLevels levels, string suffix = null)
    {
        var builder = FromBuilder().Add(name);
        var badge = GetBadge(levels);
        if (badge != TextImagesEnum.None)
            builder.Add(badge);
        if (suffix != null)
            builder.Add(suffix);
        return builder.Build();
    }

    public static Builder FromBuilder() => new Builder();

    public static implicit operator AttributedText(string text) => text == null ? null : new AttributedText(text);

    public static implicit operator string(AttributedText text) => text?.ToString();

    /// <summary>
    /// The plain text runs joined; badges are left out.
    /// </summary>
    public override string ToString()
    {
        var sb = new StringBuilder();
        foreach (var part in _parts.OfType<string>())
            sb.Append(part);
        return sb.ToString();
    }

    private static TextImagesEnum GetBadge(MembershipLevels levels)
    {
        if (levels == null)
            return TextImagesEnum.None;

        if (levels.IsAmbassador)
        {
            return levels.AmbassadorLevel switch
            {
                AmbassadorLevel.Contributor => levels.IsVIP ? TextImagesEnum.AmbassadorContributorVIP : TextImagesEnum.AmbassadorContributor,
                AmbassadorLevel.Evangelist => levels.IsVIP ? TextImagesEnum.AmbassadorEvangelistVIP : TextImagesEnum.AmbassadorEvangelist,
                AmbassadorLevel.ProStaff => levels.IsVIP ? TextImagesEnum.AmbassadorProVIP : TextImagesEnum.AmbassadorPro,
                _ => levels.IsVIP ? TextImagesEnum.AmbassadorVIP : TextImagesEnum.Ambassador,
            };
        }

        return levels.IsVIP ? TextImagesEnum.VIP : TextImagesEnum.None;
    }

    /// <summary>
    /// Collects runs in order; Build returns the text.
    /// </summary>
    public class Builder
    {
        private readonly AttributedText _text = new AttributedText();

        public Builder Add(string text)
        {
            if (!string.IsNullOrEmpty(text))
                _text._parts.Add(text);
            return this;
        }

        public Builder Add(TextImagesEnum image)
        {
            if (image != TextImagesEnum.None)
                _text._parts.Add(image);
            return this;
        }

        public Builder Add(IMediaText media)
        {
            if (media != null)
                _text._parts.Add(media);
            return this;
        }

        public AttributedText Build() => _text;
    }
}
