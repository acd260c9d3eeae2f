// Stand-in for Mono.Android (no Android workload here): Org.Json.JSONArray.

namespace Org.Json;

public class JSONArray : Java.Lang.Object
{
}
