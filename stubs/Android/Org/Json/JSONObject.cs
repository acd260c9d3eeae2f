// Stand-in for Mono.Android (no Android workload here): Org.Json.JSONObject.

namespace Org.Json;

public class JSONObject : Java.Lang.Object
{
}
