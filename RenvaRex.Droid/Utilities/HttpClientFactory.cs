/*
 * Creates HttpClient instances that point at the same base address. Both wrap their inner handler
 * in FAHttpMessageHandler, so network failures surface as WebException. The native client uses
 * AndroidClientHandler with gzip decompression, 20-second connect and read timeouts, and a
 * 30-second overall timeout. The managed client uses HttpClientHandler with gzip decompression and
 * a certificate check. Each call builds a new client and handler.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using RenvaRex.Core.Utilities;
using Xamarin.Android.Net;

namespace RenvaRex.Droid.Utilities;

    public class HttpClientFactory : IHttpClientFactory
    {
        public HttpClient CreateNativeHttpClient()
        {
            var client = new HttpClient(
                new FAHttpMessageHandler(
                    new AndroidClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                        ConnectTimeout = TimeSpan.FromSeconds(20),
                        ReadTimeout = TimeSpan.FromSeconds(20)
                    }
                )
            );

            client.BaseAddress = GetBaseAddress();
            // The 30-second Timeout bounds the whole request. The 20-second limits above apply
            // separately to connecting and to each read.
            client.Timeout = TimeSpan.FromSeconds(30);

            return client;
        }

        public HttpClient CreateManagedHttpClient()
        {
            var client = new HttpClient(
                new FAHttpMessageHandler(
                    new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                        {
                            // The certificate is accepted only when there are no SSL policy
                            // errors. A name mismatch or a chain error fails the request.
                            return sslPolicyErrors == SslPolicyErrors.None;
                        }
                    }
                )
            );

            client.BaseAddress = GetBaseAddress();

            return client;
        }

        private Uri GetBaseAddress()
        {
            // The trailing slash matters when relative paths are resolved. With it, "posts"
            // resolves to .../api/v1/posts. Without it, "v1" would be replaced and the result
            // would be .../api/posts.
            return new Uri("https://api.sample-service.example/api/v1/");
        }
    }
