// Stand-in for Mono.Android (no Android workload here): Org.Json.JSONObject; it holds no values here.

namespace Org.Json;

public class JSONObject : Java.Lang.Object
{
    public JSONArray GetJSONArray(string name) => null;
}
