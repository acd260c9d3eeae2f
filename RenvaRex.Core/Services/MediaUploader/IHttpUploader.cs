/*
 * Posts a single chunk as a byte array to a Uri, with its file name and content type, and can be
 * cancelled.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.MediaUploader;

public interface IHttpUploader
{
    Task PostChunk(Uri uri, byte[] bytes, string fileName, string contentType, CancellationToken cancellationToken);
}
