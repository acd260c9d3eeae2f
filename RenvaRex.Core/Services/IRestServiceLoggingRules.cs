/*
 * Decides per exception whether a REST service failure should be logged.
 */
using System;

namespace RenvaRex.Core.Services;

public interface IRestServiceLoggingRules
{
    bool ShouldLogException(Exception ex);
}
