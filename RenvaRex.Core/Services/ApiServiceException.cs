/*
 * Exception that carries an error code, source URL, status text and response headers alongside its
 * message, and can optionally wrap an inner exception.
 */
using System;
using System.Net.Http.Headers;

namespace RenvaRex.Core.Services
{
	public class ApiServiceException : Exception
	{
		public string ErrorCode { get; set; }
		public string FromURL { get; set; }
		public string Status { get; set; }
        public HttpHeaders ResponseHeaders { get; set; }

		public ApiServiceException(string message) : base(message)
		{
		}

		public ApiServiceException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
