// Stand-in for the engine's Component, Behaviour and Transform (UnityEngine): parts of a game
// object; the transform holds the hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// What the component shows, for Host.Dump.
		/// </summary>
		internal virtual string Shows()
		{
			return null;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				if (this is MonoBehaviour behaviour && behaviour.awake && gameObject.activeInHierarchy)
				{
					Host.Call(behaviour, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Transform parent
		{
			get
			{
				return _parent;
			}
			set
			{
				SetParent(value);
			}
		}

		public int childCount { get { return children.Count; } }

		public void SetParent(Transform value)
		{
			if (_parent == value)
			{
				return;
			}
			bool was = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = value;
			_parent?.children.Add(this);
			if (was != gameObject.activeInHierarchy)
			{
				Host.Activate(gameObject, !was);
			}
		}

		/// <summary>
		/// Follows a path of child names separated by '/', inactive children included. Under a
		/// placeholder a missing child is made blank.
		/// </summary>
		public Transform Find(string path)
		{
			var current = this;
			foreach (var part in path.Split('/'))
			{
				var next = current.children.Find(c => c.gameObject.name == part && !c.destroyed);
				if (next == null)
				{
					if (!current.gameObject.IsBlank)
					{
						return null;
					}
					next = new GameObject(part).transform;
					next.SetParent(current);
				}
				current = next;
			}
			return current;
		}

		public Transform GetChild(int index)
		{
			while (index >= children.Count && gameObject.IsBlank)
			{
				new GameObject("child" + children.Count).transform.SetParent(this);
			}
			return children[index];
		}
	}
}
