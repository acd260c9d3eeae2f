/*
 * Platform image prefetch by URI; its only output is a callback that receives a long.
 */
using System;

namespace RenvaRex.Core.Services.Imaging;

public interface IPlatformMediaPrefecherService
{
     void PrefechImage(string uri, Action<long> callback);
}
