// Stand-in for WyrmTale's JSON class, outside code that the game uses to read Facebook's app requests and to
// write and read Parse's REST bodies: a map of fields (string, JSON for an object, object[] for an array,
// long or double for a number, bool, null), parsed from and written to text by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace WyrmTale
{
	public class JSON
	{
		public Dictionary<string, object> fields { get; } = new Dictionary<string, object>();

		/// <summary>The field's value, or null when there is no such field.</summary>
		public object this[string fieldName]
		{
			get { return fields.TryGetValue(fieldName, out object value) ? value : null; }
			set { fields[fieldName] = value; }
		}

		/// <summary>Setting parses a JSON object's text into the fields; getting writes them as JSON text.</summary>
		public string serialized
		{
			get
			{
				using (MemoryStream stream = new MemoryStream())
				{
					using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
						Write(writer, this);
					return Encoding.UTF8.GetString(stream.ToArray());
				}
			}
			set
			{
				fields.Clear();
				using (JsonDocument doc = JsonDocument.Parse(value))
				{
					foreach (JsonProperty p in doc.RootElement.EnumerateObject())
						fields[p.Name] = Read(p.Value);
				}
			}
		}

		/// <summary>The elements of the array field, or an empty array when the field holds no array.</summary>
		public T[] ToArray<T>(string fieldName)
		{
			object[] values = this[fieldName] as object[];
			if (values == null)
				return new T[0];
			return Array.ConvertAll(values, v => (T)v);
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSON json = new JSON();
					foreach (JsonProperty p in e.EnumerateObject())
						json.fields[p.Name] = Read(p.Value);
					return json;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(Read(item));
					return list.ToArray();
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		static void Write(Utf8JsonWriter writer, object value)
		{
			if (value is JSON json)
			{
				writer.WriteStartObject();
				foreach (KeyValuePair<string, object> field in json.fields)
				{
					writer.WritePropertyName(field.Key);
					Write(writer, field.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is IEnumerable list && !(value is string))
			{
				writer.WriteStartArray();
				foreach (object item in list)
					Write(writer, item);
				writer.WriteEndArray();
			}
			else if (value == null)
				writer.WriteNullValue();
			else
				JsonSerializer.Serialize(writer, value, value.GetType());
		}
	}
}
