/*
 * Creates HttpClient instances in two flavours, native or managed.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace RenvaRex.Core.Utilities
{
	public interface IHttpClientFactory
	{
		HttpClient CreateNativeHttpClient();

		HttpClient CreateManagedHttpClient();
	}
}
