using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenvaRex.Core.Models.Post.PostReport;

/// <summary>
/// Body sent to create or update a post. It carries the post's own fields under their model names,
/// so what the server stores reads back as the same post model.
/// </summary>
public class PostSubmitPayload
{
    public PostSubmitPayload(PostBase post)
    {
        if (post == null)
            return;

        foreach (var property in JObject.FromObject(post).Properties())
            Fields[property.Name] = property.Value;
    }

    [JsonExtensionData]
    public IDictionary<string, JToken> Fields { get; } = new Dictionary<string, JToken>();
}
