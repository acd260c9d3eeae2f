/*
 * A delegating handler that rewrites platform network exceptions into System.Net.WebException, so
 * shared code catches one exception type. It does this for unknown-host errors and for Java or
 * .NET socket errors. It also does it for any exception whose inner exception is one of those or
 * an SSL handshake failure. A Java IOException becomes OperationCanceledException when the token
 * was cancelled. Otherwise the IOException is rethrown unchanged, and every other exception passes
 * through untouched.
 */
using Javax.Net.Ssl;

namespace RenvaRex.Droid.Utilities;

    public class FAHttpMessageHandler : System.Net.Http.DelegatingHandler
    {

        public FAHttpMessageHandler() { }

        public FAHttpMessageHandler(System.Net.Http.HttpMessageHandler innerHandler) : base(innerHandler) { }

        protected async override System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                return await base.SendAsync(request, cancellationToken);
            }
            catch (Java.Net.UnknownHostException javaEx)
            {
                throw new System.Net.WebException(javaEx.Message, javaEx);
            }
            catch (Java.Net.SocketException javaEx)
            {
                throw new System.Net.WebException(javaEx.Message, javaEx);
            }
            catch (System.Net.Sockets.SocketException socketEx)
            {
                throw new System.Net.WebException(socketEx.Message, socketEx);
            }
            catch (Java.IO.IOException androidEx)
            {
                // An IOException after cancellation is reported as the standard cancellation type,
                // so callers that handle OperationCanceledException also handle this case.
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new System.OperationCanceledException(androidEx.Message, androidEx);
                }
                // A bare throw rethrows the original IOException with its stack trace intact.
                throw;
            }
            catch (System.Exception ex) when
                (ex.InnerException is Java.Net.UnknownHostException ||
                 ex.InnerException is Java.Net.SocketException ||
                 ex.InnerException is System.Net.Sockets.SocketException ||
                 ex.InnerException is SSLHandshakeException)
            {
                throw new System.Net.WebException(ex.Message, ex);
            }
        }
    }
