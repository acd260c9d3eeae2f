/*
 * Returns false for host lookup failures, Java I/O errors, cancellations and not-authenticated
 * errors, and true for every other exception.
 */
using System;
using System.IO;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Auth;
using Java.Net;
using MvvmCross.Exceptions;
using Newtonsoft.Json;

namespace RenvaRex.Droid.Services
{
	public class RestServiceLoggingRules : IRestServiceLoggingRules
	{
		public bool ShouldLogException(Exception e)
		{
			return !(
					(e is UnknownHostException) ||
					(e is Java.IO.IOException) ||
					(e is System.Threading.Tasks.TaskCanceledException) ||
					(e is OperationCanceledException)
					|| e is NotAuthenticatedException
				);
		}
	}
}
