// Stand-in for the engine's JsonUtility (UnityEngine): writes the serialized fields of an object as
// one-line JSON and reads them back, by the engine's rules for which fields count and how each is written.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		private enum Kind
		{
			Unsupported,
			Bool,
			Integer,
			Char,
			Single,
			Double,
			String,
			Enum,
			Array,
			List,
			Composite,
		}

		// The engine stops following nested objects at this depth, which also ends self-referencing types.
		private const int MaxDepth = 10;

		private static readonly ConcurrentDictionary<Type, Kind> kinds = new ConcurrentDictionary<Type, Kind>();
		private static readonly ConcurrentDictionary<Type, FieldInfo[]> fieldsByType = new ConcurrentDictionary<Type, FieldInfo[]>();

		private static readonly JsonDocumentOptions parseOptions = new JsonDocumentOptions
		{
			AllowTrailingCommas = true,
			CommentHandling = JsonCommentHandling.Skip,
		};

		public static string ToJson(object obj)
		{
			if (obj == null)
			{
				return "";
			}
			Type type = obj.GetType();
			Kind kind = KindOf(type);
			if (kind != Kind.Composite && kind != Kind.Unsupported)
			{
				return "{}";
			}
			var sb = new StringBuilder();
			WriteObject(sb, obj, type, 0);
			return sb.ToString();
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrWhiteSpace(json))
			{
				return default(T);
			}
			Type type = typeof(T);
			Kind kind = KindOf(type);
			if ((kind != Kind.Composite && kind != Kind.Unsupported) || type.IsAbstract || type.IsInterface)
			{
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			}
			using (JsonDocument doc = Parse(json))
			{
				object target = NewInstance(type);
				ReadObject(doc.RootElement, target, type);
				return (T)target;
			}
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (objectToOverwrite == null)
			{
				throw new ArgumentNullException(nameof(objectToOverwrite));
			}
			if (string.IsNullOrWhiteSpace(json))
			{
				return;
			}
			using (JsonDocument doc = Parse(json))
			{
				ReadObject(doc.RootElement, objectToOverwrite, objectToOverwrite.GetType());
			}
		}

		private static JsonDocument Parse(string json)
		{
			JsonDocument doc;
			try
			{
				doc = JsonDocument.Parse(json, parseOptions);
			}
			catch (JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message, e);
			}
			if (doc.RootElement.ValueKind != JsonValueKind.Object)
			{
				doc.Dispose();
				throw new ArgumentException("JSON must represent an object type.");
			}
			return doc;
		}

		private static Kind KindOf(Type type)
		{
			return kinds.GetOrAdd(type, ComputeKind);
		}

		private static Kind ComputeKind(Type type)
		{
			if (type.IsEnum)
			{
				return Kind.Enum;
			}
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean:
					return Kind.Bool;
				case TypeCode.Char:
					return Kind.Char;
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
					return Kind.Integer;
				case TypeCode.Single:
					return Kind.Single;
				case TypeCode.Double:
					return Kind.Double;
				case TypeCode.String:
					return Kind.String;
			}
			if (type.IsArray)
			{
				return type.IsSZArray && IsElementKind(KindOf(type.GetElementType())) ? Kind.Array : Kind.Unsupported;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsElementKind(KindOf(type.GetGenericArguments()[0])) ? Kind.List : Kind.Unsupported;
			}
			return IsComposite(type) ? Kind.Composite : Kind.Unsupported;
		}

		// The engine does not serialize collections of collections.
		private static bool IsElementKind(Kind kind)
		{
			return kind != Kind.Unsupported && kind != Kind.Array && kind != Kind.List;
		}

		private static bool IsComposite(Type type)
		{
			if (type.IsPrimitive || type.IsPointer || type.IsByRef || type.IsInterface || type.IsAbstract
				|| type.ContainsGenericParameters || typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}
			string ns = type.Namespace;
			if (ns != null && (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal)))
			{
				return false;
			}
			if (IsUnityObject(type))
			{
				return false;
			}
			return type.IsClass || type.IsValueType;
		}

		private static bool IsUnityObject(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				if (t.FullName == "UnityEngine.Object")
				{
					return true;
				}
			}
			return false;
		}

		private static Type ElementType(Type collectionType)
		{
			return collectionType.IsArray ? collectionType.GetElementType() : collectionType.GetGenericArguments()[0];
		}

		private static FieldInfo[] FieldsOf(Type type)
		{
			return fieldsByType.GetOrAdd(type, ComputeFields);
		}

		private static FieldInfo[] ComputeFields(Type type)
		{
			var levels = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				if (t.Namespace == "UnityEngine" && (t != type || IsUnityObject(t)))
				{
					break;
				}
				levels.Add(t);
			}
			var result = new List<FieldInfo>();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (int i = levels.Count - 1; i >= 0; i--)
			{
				foreach (FieldInfo field in levels[i].GetFields(flags))
				{
					if (IsSerialized(field) && KindOf(field.FieldType) != Kind.Unsupported)
					{
						result.Add(field);
					}
				}
			}
			return result.ToArray();
		}

		private static bool IsSerialized(FieldInfo field)
		{
			if (field.IsStatic || field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
		}

		private static bool NeedsDepth(Type type, Kind kind)
		{
			if (kind == Kind.Array || kind == Kind.List)
			{
				return KindOf(ElementType(type)) == Kind.Composite;
			}
			return kind == Kind.Composite;
		}

		private static object NewInstance(Type type)
		{
			if (type.IsValueType)
			{
				return Activator.CreateInstance(type);
			}
			object created = NewDefaultConstructed(type);
			return created ?? RuntimeHelpers.GetUninitializedObject(type);
		}

		private static object NewDefaultConstructed(Type type)
		{
			if (type.IsValueType)
			{
				return Activator.CreateInstance(type);
			}
			ConstructorInfo ctor = type.GetConstructor(
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (ctor == null)
			{
				return null;
			}
			return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private static object DefaultElement(Type type, Kind kind)
		{
			if (kind == Kind.Composite)
			{
				return NewDefaultConstructed(type);
			}
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		// Writing

		private static void WriteObject(StringBuilder sb, object obj, Type type, int depth)
		{
			sb.Append('{');
			bool first = true;
			foreach (FieldInfo field in FieldsOf(type))
			{
				Type fieldType = field.FieldType;
				Kind kind = KindOf(fieldType);
				if (depth >= MaxDepth && NeedsDepth(fieldType, kind))
				{
					continue;
				}
				if (!first)
				{
					sb.Append(',');
				}
				first = false;
				WriteString(sb, field.Name);
				sb.Append(':');
				WriteValue(sb, field.GetValue(obj), fieldType, kind, depth);
			}
			sb.Append('}');
		}

		private static void WriteValue(StringBuilder sb, object value, Type type, Kind kind, int depth)
		{
			switch (kind)
			{
				case Kind.Bool:
					sb.Append((bool)value ? "true" : "false");
					break;
				case Kind.Integer:
					sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
					break;
				case Kind.Char:
					sb.Append(((int)(char)value).ToString(CultureInfo.InvariantCulture));
					break;
				case Kind.Single:
				{
					float f = (float)value;
					if (float.IsFinite(f))
					{
						sb.Append(f.ToString("R", CultureInfo.InvariantCulture));
					}
					else
					{
						WriteString(sb, f.ToString(CultureInfo.InvariantCulture));
					}
					break;
				}
				case Kind.Double:
				{
					double d = (double)value;
					if (double.IsFinite(d))
					{
						sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
					}
					else
					{
						WriteString(sb, d.ToString(CultureInfo.InvariantCulture));
					}
					break;
				}
				case Kind.String:
					WriteString(sb, (string)value ?? "");
					break;
				case Kind.Enum:
				{
					object number = Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture);
					sb.Append(((IFormattable)number).ToString(null, CultureInfo.InvariantCulture));
					break;
				}
				case Kind.Array:
				case Kind.List:
				{
					sb.Append('[');
					if (value != null)
					{
						Type elementType = ElementType(type);
						Kind elementKind = KindOf(elementType);
						bool first = true;
						foreach (object item in (IList)value)
						{
							if (!first)
							{
								sb.Append(',');
							}
							first = false;
							WriteValue(sb, item, elementType, elementKind, depth);
						}
					}
					sb.Append(']');
					break;
				}
				case Kind.Composite:
				{
					object obj = value ?? NewDefaultConstructed(type);
					if (obj == null)
					{
						sb.Append("null");
					}
					else
					{
						WriteObject(sb, obj, type, depth + 1);
					}
					break;
				}
			}
		}

		private static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"':
						sb.Append("\\\"");
						break;
					case '\\':
						sb.Append("\\\\");
						break;
					case '\n':
						sb.Append("\\n");
						break;
					case '\r':
						sb.Append("\\r");
						break;
					case '\t':
						sb.Append("\\t");
						break;
					case '\b':
						sb.Append("\\b");
						break;
					case '\f':
						sb.Append("\\f");
						break;
					default:
						if (c < 0x20)
						{
							sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
						}
						else
						{
							sb.Append(c);
						}
						break;
				}
			}
			sb.Append('"');
		}

		// Reading

		private static void ReadObject(JsonElement element, object target, Type type)
		{
			var members = new Dictionary<string, JsonElement>(StringComparer.Ordinal);
			foreach (JsonProperty property in element.EnumerateObject())
			{
				members[property.Name] = property.Value;
			}
			if (members.Count == 0)
			{
				return;
			}
			foreach (FieldInfo field in FieldsOf(type))
			{
				if (!members.TryGetValue(field.Name, out JsonElement value))
				{
					continue;
				}
				Kind kind = KindOf(field.FieldType);
				object current = kind == Kind.Composite ? field.GetValue(target) : null;
				if (TryRead(value, field.FieldType, kind, current, out object result))
				{
					field.SetValue(target, result);
				}
			}
		}

		// False when the JSON value does not fit the type, so the caller keeps what it had.
		private static bool TryRead(JsonElement element, Type type, Kind kind, object current, out object result)
		{
			result = null;
			switch (kind)
			{
				case Kind.Bool:
					if (element.ValueKind == JsonValueKind.True || element.ValueKind == JsonValueKind.False)
					{
						result = element.ValueKind == JsonValueKind.True;
						return true;
					}
					return false;
				case Kind.Integer:
					return TryReadDecimal(element, out decimal integer) && TryConvertInteger(integer, type, out result);
				case Kind.Char:
				{
					if (TryReadDecimal(element, out decimal code) && TryConvertInteger(code, typeof(ushort), out object unsigned))
					{
						result = (char)(ushort)unsigned;
						return true;
					}
					if (element.ValueKind == JsonValueKind.String)
					{
						string s = element.GetString();
						if (s.Length == 1)
						{
							result = s[0];
							return true;
						}
					}
					return false;
				}
				case Kind.Single:
				{
					string text = NumberText(element);
					if (text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
					{
						result = f;
						return true;
					}
					return false;
				}
				case Kind.Double:
				{
					string text = NumberText(element);
					if (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
					{
						result = d;
						return true;
					}
					return false;
				}
				case Kind.String:
					if (element.ValueKind == JsonValueKind.String)
					{
						result = element.GetString();
						return true;
					}
					return element.ValueKind == JsonValueKind.Null;
				case Kind.Enum:
				{
					if (element.ValueKind == JsonValueKind.String
						&& Enum.TryParse(type, element.GetString().Trim(), true, out object named))
					{
						result = named;
						return true;
					}
					if (TryReadDecimal(element, out decimal number)
						&& TryConvertInteger(number, Enum.GetUnderlyingType(type), out object underlying))
					{
						result = Enum.ToObject(type, underlying);
						return true;
					}
					return false;
				}
				case Kind.Array:
				case Kind.List:
				{
					if (element.ValueKind != JsonValueKind.Array)
					{
						return false;
					}
					Type elementType = ElementType(type);
					Kind elementKind = KindOf(elementType);
					var items = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						if (!TryRead(item, elementType, elementKind, null, out object read))
						{
							read = DefaultElement(elementType, elementKind);
						}
						items.Add(read);
					}
					IList collection;
					if (kind == Kind.Array)
					{
						collection = Array.CreateInstance(elementType, items.Count);
						for (int i = 0; i < items.Count; i++)
						{
							collection[i] = items[i];
						}
					}
					else
					{
						collection = (IList)Activator.CreateInstance(type, items.Count);
						foreach (object item in items)
						{
							collection.Add(item);
						}
					}
					result = collection;
					return true;
				}
				case Kind.Composite:
				{
					if (element.ValueKind != JsonValueKind.Object)
					{
						return false;
					}
					object target = current ?? NewInstance(type);
					ReadObject(element, target, type);
					result = target;
					return true;
				}
			}
			return false;
		}

		private static string NumberText(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Number:
					return element.GetRawText();
				case JsonValueKind.String:
					return element.GetString().Trim();
				default:
					return null;
			}
		}

		private static bool TryReadDecimal(JsonElement element, out decimal value)
		{
			string text = NumberText(element);
			if (text == null)
			{
				value = 0;
				return false;
			}
			return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		private static bool TryConvertInteger(decimal value, Type integerType, out object result)
		{
			try
			{
				result = Convert.ChangeType(decimal.Truncate(value), integerType, CultureInfo.InvariantCulture);
				return true;
			}
			catch (OverflowException)
			{
				result = null;
				return false;
			}
		}
	}
}
