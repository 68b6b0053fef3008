using System;
using Newtonsoft.Json;

/// <summary>
/// Writes a GUIDUnion as its bare number, the shortest form, for saved sessions and loadouts; reads
/// back either the number or the text form.
/// </summary>
public class GUIDUnionConverterMinified : GUIDUnionJsonConverter
{
    public override void WriteJson(JsonWriter writer, GUIDUnion value, JsonSerializer serializer)
    {
        writer.WriteValue(value.Int1Union);
    }
}
