// Stand-in for the outside JSONObject script: the parsing is handed to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
    /// <summary>An array's elements or an object's values, in order.</summary>
    public List<JSONObject> list;
    readonly JsonElement value;

    JSONObject(JsonElement element)
    {
        value = element;
        if (element.ValueKind == JsonValueKind.Array)
            list = element.EnumerateArray().Select(e => new JSONObject(e)).ToList();
        else if (element.ValueKind == JsonValueKind.Object)
            list = element.EnumerateObject().Select(p => new JSONObject(p.Value)).ToList();
    }

    public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict)
        : this(JsonDocument.Parse(str).RootElement.Clone()) { }

    /// <summary>The value's JSON text: true reads "true", a string keeps its quotes.</summary>
    public override string ToString() => value.GetRawText();
}
