using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;

/// <summary>
/// Reads one config table into a dictionary keyed by ID. GreateAndSetValue fills each public field
/// from the element's attribute of the same name; enums are stored as numbers.
/// </summary>
public abstract class IConfigParser
{
    public abstract Dictionary<int, T> LoadConfig<T>(string tablename) where T : new();

    protected T GreateAndSetValue<T>(XmlElement element) where T : new()
    {
        T data = new T();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // A missing attribute leaves the field's own value.
            if (!element.HasAttribute(field.Name))
            {
                continue;
            }
            string value = element.GetAttribute(field.Name);
            if (field.FieldType.IsEnum)
            {
                field.SetValue(data, Enum.Parse(field.FieldType, value));
            }
            else
            {
                field.SetValue(data, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
            }
        }
        return data;
    }
}
