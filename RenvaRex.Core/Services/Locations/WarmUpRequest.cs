namespace RenvaRex.Core.Services.Locations;

/// <summary>
/// Starts the GPS at a new session so later requests get a recent fix: it watches until a fix is
/// accurate enough for LocationRequest.WarmUp, storing each fix as the last known location.
/// </summary>
public class WarmUpRequest : CurrentCoordinatesRequest
{
    public WarmUpRequest(INonCurrentCoordinatesService nonCurrentService)
        : base(nonCurrentService, LocationRequest.WarmUp.GPSSettings, CancellationToken.None)
    {
    }

    protected override bool HandleLocation(NativeLocationResponse response) => IsAccurateEnough(response);
}
