// Stand-in for the engine's JsonUtility (UnityEngine): writes the serialized fields of an object as
// one-line JSON and reads them back, by the engine's rules for which fields count and how each is written.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		private static readonly ConcurrentDictionary<Type, FieldInfo[]> fieldsByType = new ConcurrentDictionary<Type, FieldInfo[]>();
		private static readonly object NoFit = new object();

		public static string ToJson(object obj)
		{
			if (obj == null)
			{
				return "";
			}
			var sb = new StringBuilder();
			WriteObject(sb, obj, obj.GetType());
			return sb.ToString();
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrWhiteSpace(json))
			{
				return default(T);
			}
			object target = NewInstance(typeof(T));
			Read(json, target, typeof(T));
			return (T)target;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (objectToOverwrite == null)
			{
				throw new ArgumentNullException(nameof(objectToOverwrite));
			}
			if (!string.IsNullOrWhiteSpace(json))
			{
				Read(json, objectToOverwrite, objectToOverwrite.GetType());
			}
		}

		// Malformed JSON, or JSON that is not an object, throws ArgumentException.
		private static void Read(string json, object target, Type type)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					if (doc.RootElement.ValueKind != JsonValueKind.Object)
					{
						throw new ArgumentException("JSON must represent an object type.");
					}
					ReadObject(doc.RootElement, target, type);
				}
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
		}

		// Types the engine serializes: bool, integers, float, double, string, enums, arrays and
		// lists of those (not of collections), and plain classes and structs.
		private static bool IsSupported(Type type, bool allowCollection = true)
		{
			if (type.IsEnum || type == typeof(string))
			{
				return true;
			}
			if (type.IsPrimitive)
			{
				TypeCode code = Type.GetTypeCode(type);
				return code >= TypeCode.Boolean && code <= TypeCode.Double && code != TypeCode.Char;
			}
			Type element = ElementType(type);
			if (element != null)
			{
				return allowCollection && IsSupported(element, false);
			}
			string ns = type.Namespace ?? "";
			return !type.IsArray && !type.IsPointer && !type.IsInterface && !type.IsAbstract && !type.ContainsGenericParameters
				&& ns != "System" && !ns.StartsWith("System.", StringComparison.Ordinal)
				&& !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type);
		}

		// The element type of a one-dimensional array or a List<T>; null for anything else.
		private static Type ElementType(Type type)
		{
			return type.IsSZArray ? type.GetElementType()
				: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
		}

		// Base-class fields first, stopping at the engine's own bases (MonoBehaviour, ScriptableObject, Object).
		private static FieldInfo[] FieldsOf(Type type)
		{
			if (type == null || (type.Namespace == "UnityEngine" && typeof(Object).IsAssignableFrom(type)))
			{
				return Array.Empty<FieldInfo>();
			}
			return fieldsByType.GetOrAdd(type, t => FieldsOf(t.BaseType)
				.Concat(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSupported(f.FieldType)))
				.ToArray());
		}

		// A default-constructed value, or null when a class has no parameterless constructor.
		private static object NewDefault(Type type)
		{
			bool constructible = type.IsValueType
				|| type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
			return constructible ? Activator.CreateInstance(type, true) : null;
		}

		private static object NewInstance(Type type)
		{
			return NewDefault(type) ?? RuntimeHelpers.GetUninitializedObject(type);
		}

		private static void WriteObject(StringBuilder sb, object obj, Type type)
		{
			if (obj == null)
			{
				sb.Append("null");
				return;
			}
			sb.Append('{');
			FieldInfo[] fields = FieldsOf(type);
			for (int i = 0; i < fields.Length; i++)
			{
				sb.Append(i > 0 ? "," : "").Append('"').Append(fields[i].Name).Append("\":");
				WriteValue(sb, fields[i].GetValue(obj), fields[i].FieldType);
			}
			sb.Append('}');
		}

		private static void WriteValue(StringBuilder sb, object value, Type type)
		{
			Type element = ElementType(type);
			if (type == typeof(string))
			{
				sb.Append('"').Append(JsonEncodedText.Encode((string)value ?? "", JavaScriptEncoder.UnsafeRelaxedJsonEscaping).Value).Append('"');
			}
			else if (type == typeof(bool))
			{
				sb.Append((bool)value ? "true" : "false");
			}
			else if (type.IsEnum || type.IsPrimitive)
			{
				// Enums as their number; float and double as the shortest text that reads back the same.
				object number = type.IsEnum ? Convert.ChangeType(value, Enum.GetUnderlyingType(type)) : value;
				sb.Append(((IFormattable)number).ToString(null, CultureInfo.InvariantCulture));
			}
			else if (element != null)
			{
				sb.Append('[');
				int count = 0;
				foreach (object item in (IList)value ?? Array.Empty<object>())
				{
					sb.Append(count++ > 0 ? "," : "");
					WriteValue(sb, item, element);
				}
				sb.Append(']');
			}
			else
			{
				// A null nested object is written as a new one, or as null when none can be made.
				WriteObject(sb, value ?? NewDefault(type), type);
			}
		}

		// Only fields present in the JSON change, and only when the value fits the field.
		private static void ReadObject(JsonElement json, object target, Type type)
		{
			foreach (FieldInfo field in FieldsOf(type))
			{
				if (json.TryGetProperty(field.Name, out JsonElement value))
				{
					object read = ReadValue(value, field.FieldType, field.GetValue(target));
					if (read != NoFit)
					{
						field.SetValue(target, read);
					}
				}
			}
		}

		// The value the JSON gives for the type, or NoFit when the JSON value's kind does not fit it.
		private static object ReadValue(JsonElement json, Type type, object current)
		{
			JsonValueKind kind = json.ValueKind;
			Type element = ElementType(type);
			if (type == typeof(string))
			{
				return kind == JsonValueKind.String ? json.GetString() : kind == JsonValueKind.Null ? null : NoFit;
			}
			if (type == typeof(bool))
			{
				return kind == JsonValueKind.True || kind == JsonValueKind.False ? kind == JsonValueKind.True : NoFit;
			}
			if (type.IsEnum || type.IsPrimitive)
			{
				return ReadNumber(kind == JsonValueKind.Number ? json.GetRawText() : kind == JsonValueKind.String ? json.GetString() : null, type);
			}
			if (element != null && kind == JsonValueKind.Array)
			{
				Array array = Array.CreateInstance(element, json.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in json.EnumerateArray())
				{
					object read = ReadValue(item, element, null);
					array.SetValue(read == NoFit ? NewDefault(element) : read, i++);
				}
				return type.IsArray ? array : Activator.CreateInstance(type, new object[] { array });
			}
			if (element == null && kind == JsonValueKind.Object)
			{
				object target = current ?? NewInstance(type);
				ReadObject(json, target, type);
				return target;
			}
			return NoFit;
		}

		// Integers take any number in range, dropping a fraction; enums also take a member name.
		private static object ReadNumber(string text, Type type)
		{
			if (text == null)
			{
				return NoFit;
			}
			Type number = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
			try
			{
				object value = number == typeof(float) || number == typeof(double)
					? Convert.ChangeType(text, number, CultureInfo.InvariantCulture)
					: Convert.ChangeType(decimal.Truncate(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture)), number, CultureInfo.InvariantCulture);
				return type.IsEnum ? Enum.ToObject(type, value) : value;
			}
			catch (Exception e) when (e is FormatException || e is OverflowException)
			{
				return type.IsEnum && Enum.TryParse(type, text, true, out object named) ? named : NoFit;
			}
		}
	}
}
