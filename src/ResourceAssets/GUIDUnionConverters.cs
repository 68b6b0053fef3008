using System;
using System.ComponentModel;
using System.Globalization;
using Newtonsoft.Json;

/// <summary>
/// Writes a GUIDUnion as its text (a name or "Derived:Instance") and reads it back with Parse;
/// a number is read as the whole id.
/// </summary>
public class GUIDUnionJsonConverter : JsonConverter<GUIDUnion>
{
    public override void WriteJson(JsonWriter writer, GUIDUnion value, JsonSerializer serializer)
    {
        writer.WriteValue(value.ToString());
    }

    public override GUIDUnion ReadJson(JsonReader reader, Type objectType, GUIDUnion existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        switch (reader.TokenType)
        {
            case JsonToken.Null:
                return GUIDUnion.Empty;
            case JsonToken.Integer:
                return new GUIDUnion(Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture));
            default:
                return GUIDUnion.Parse(Convert.ToString(reader.Value, CultureInfo.InvariantCulture));
        }
    }
}

/// <summary>
/// Converts a GUIDUnion to and from its text, so that it can key a dictionary that is saved as JSON.
/// </summary>
public class GUIDUnionTypeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
        return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        return value is string text ? GUIDUnion.Parse(text) : base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        return destinationType == typeof(string) && value is GUIDUnion guid ? guid.ToString() : base.ConvertTo(context, culture, value, destinationType);
    }
}
