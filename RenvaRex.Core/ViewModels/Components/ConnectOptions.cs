/*
 * Seven connection options: a website and a set of named networks or services.
 */
namespace RenvaRex.Core.ViewModels.Components;

public enum ConnectOptions
{
    Website,
    Facebook,
    Instagram,
    Youtube,
    Twitter,
    Solrolin,
    TikTok
}
