// Stand-in for the engine's Object (UnityEngine): a named object that can be destroyed; a destroyed
// object compares equal to null and its name can't be read, as in the engine.
namespace UnityEngine
{
	public class MissingReferenceException : System.Exception
	{
		public MissingReferenceException(string message) : base(message)
		{
		}
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get
			{
				if (destroyed)
				{
					throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
				}
				return objectName;
			}
			set { objectName = value; }
		}

		/// <summary>
		/// The object goes at the end of the frame; a component goes from its game object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Host.destroyQueue.Add(obj);
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		public static Object Instantiate(Object original)
		{
			return Instantiate(original, null);
		}

		/// <summary>
		/// A copy of the object with its children and components; references inside the copied
		/// hierarchy point into the copy. A material is copied alone.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent)
		{
			if (original is Material material)
			{
				return new Material(material) { name = material.name + "(Clone)" };
			}
			var go = original as GameObject ?? ((Component)original).gameObject;
			var copies = new System.Collections.Generic.Dictionary<Object, Object>();
			var copy = Host.Copy(go, copies);
			copy.name = go.name + "(Clone)";
			copy.transform.SetParent(parent, false);
			if (copy.activeInHierarchy)
			{
				Host.Activate(copy, true);
			}
			return original is GameObject ? copy : copies[original];
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(System.Type type)
		{
			return (ScriptableObject)System.Activator.CreateInstance(type, true);
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class SerializeField : System.Attribute
	{
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class HeaderAttribute : System.Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}
}

namespace UnityEngine.Scripting
{
	/// <summary>
	/// Keeps a member from being stripped from a build; nothing is stripped here.
	/// </summary>
	public class PreserveAttribute : System.Attribute
	{
	}
}
