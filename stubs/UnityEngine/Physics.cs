// Part of the stand-in for the Unity engine: plain physics with box colliders, contacts, raycasts and clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A collider; its attached rigidbody is the one on its object or the nearest ancestor.</summary>
	public class Collider : Component
	{
		private bool m_Enabled = true;

		public bool isTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.m_Parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		/// <summary>The world axis-aligned box that contacts and raycasts use.</summary>
		internal virtual Bounds WorldBounds()
		{
			return new Bounds(transform.position, Vector3.zero);
		}
	}

	/// <summary>Its world box is the axis-aligned box around the transformed local box.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds()
		{
			return Renderer.WorldBox(transform, new Bounds(center, size));
		}
	}

	/// <summary>
	/// Each fixed step a body that isn't kinematic moves by velocity * fixedDeltaTime; resting on another
	/// collider, friction slows it. No gravity, no forces.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;

		public void Sleep()
		{
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}
	}

	/// <summary>Where two colliders touch, seen from thisCollider.</summary>
	public struct ContactPoint
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal Collider m_ThisCollider;

		public Vector3 point
		{
			get { return m_Point; }
		}

		public Vector3 normal
		{
			get { return m_Normal; }
		}

		public Collider thisCollider
		{
			get { return m_ThisCollider; }
		}
	}

	/// <summary>A collision seen from one side: the members name the other side.</summary>
	public class Collision
	{
		internal Collider m_Collider;
		internal Vector3 m_RelativeVelocity;
		internal ContactPoint[] m_Contacts;

		public GameObject gameObject
		{
			get { return m_Collider.gameObject; }
		}

		public Collider collider
		{
			get { return m_Collider; }
		}

		public Transform transform
		{
			get { return m_Collider.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return m_Collider.attachedRigidbody; }
		}

		/// <summary>The other body's velocity minus this one's.</summary>
		public Vector3 relativeVelocity
		{
			get { return m_RelativeVelocity; }
		}

		public ContactPoint[] contacts
		{
			get { return m_Contacts; }
		}
	}

	/// <summary>What a raycast hit.</summary>
	public struct RaycastHit
	{
		internal Vector3 m_Point;
		internal Vector3 m_Normal;
		internal float m_Distance;
		internal Collider m_Collider;

		public Vector3 point
		{
			get { return m_Point; }
		}

		/// <summary>The normal of the box face hit.</summary>
		public Vector3 normal
		{
			get { return m_Normal; }
		}

		public float distance
		{
			get { return m_Distance; }
		}

		public Collider collider
		{
			get { return m_Collider; }
		}

		public Transform transform
		{
			get { return (object)m_Collider == null ? null : m_Collider.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return (object)m_Collider == null ? null : m_Collider.attachedRigidbody; }
		}
	}

	/// <summary>
	/// Raycasts against the boxes of switched-on colliders on active scene objects; the fixed step
	/// that moves bodies and sends the contact messages.
	/// </summary>
	public class Physics
	{
		/// <summary>Two colliders whose boxes overlap, at least one with a rigidbody.</summary>
		private class Contact
		{
			public Collider a;
			public Collider b;
			public bool trigger;
			public bool touching;
			public Vector3 point;
			public Vector3 normal;
		}

		private static Dictionary<long, Contact> s_Contacts = new Dictionary<long, Contact>();
		private static List<Contact> s_ContactOrder = new List<Contact>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Cast(origin, direction, Mathf.Infinity, -1, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			return Cast(origin, direction, distance, -1, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance)
		{
			RaycastHit hitInfo;
			return Cast(origin, direction, distance, -1, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Cast(ray.origin, ray.direction, distance, -1, out hitInfo);
		}

		internal static void Reset()
		{
			s_Contacts.Clear();
			s_ContactOrder.Clear();
		}

		private static List<Collider> ActiveColliders()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in Engine.s_Objects)
			{
				if (go.m_Destroyed || !go.IsActiveInHierarchy())
				{
					continue;
				}
				foreach (Component component in go.m_Components)
				{
					Collider collider = component as Collider;
					if ((object)collider != null && collider.enabled)
					{
						colliders.Add(collider);
					}
				}
			}
			return colliders;
		}

		/// <summary>The nearest hit within distance on the layers of layerMask, ignoring a box that holds the origin.</summary>
		internal static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 unit = direction.normalized;
			if (unit == Vector3.zero)
			{
				return false;
			}
			bool found = false;
			foreach (Collider collider in ActiveColliders())
			{
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
				{
					continue;
				}
				Bounds box = collider.WorldBounds();
				float enter;
				Vector3 normal;
				if (!box.Contains(origin) && Enter(box, origin, unit, out enter, out normal) && enter <= distance)
				{
					distance = enter;
					found = true;
					hit.m_Point = origin + unit * enter;
					hit.m_Normal = normal;
					hit.m_Distance = enter;
					hit.m_Collider = collider;
				}
			}
			return found;
		}

		/// <summary>Where a ray from outside enters the box, and the normal of that face.</summary>
		private static bool Enter(Bounds box, Vector3 origin, Vector3 direction, out float enter, out Vector3 normal)
		{
			enter = 0f;
			normal = Vector3.zero;
			float near = float.NegativeInfinity;
			float far = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				float o = Axis(origin, i);
				float d = Axis(direction, i);
				float low = Axis(box.min, i);
				float high = Axis(box.max, i);
				if (Mathf.Abs(d) < 1e-9f)
				{
					if (o < low || o > high)
					{
						return false;
					}
					continue;
				}
				float t1 = (low - o) / d;
				float t2 = (high - o) / d;
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
				}
				if (t1 > near)
				{
					near = t1;
					axis = i;
				}
				far = Mathf.Min(far, t2);
				if (near > far)
				{
					return false;
				}
			}
			if (axis < 0 || near < 0f)
			{
				return false;
			}
			enter = near;
			normal = Unit(axis, Axis(direction, axis) > 0f ? -1f : 1f);
			return true;
		}

		private static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : (axis == 1 ? v.y : v.z);
		}

		private static Vector3 Unit(int axis, float sign)
		{
			return new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
		}

		/// <summary>
		/// Moves the bodies, then sends Enter on the first step that two boxes overlap, Stay on the
		/// later ones and Exit once they don't (or one is switched off, inactive or destroyed).
		/// </summary>
		internal static void Step()
		{
			foreach (GameObject go in Engine.s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.IsActiveInHierarchy())
				{
					continue;
				}
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic)
				{
					go.transform.position += body.velocity * Time.s_FixedDeltaTime;
				}
			}
			List<Collider> colliders = ActiveColliders();
			Bounds[] boxes = new Bounds[colliders.Count];
			for (int i = 0; i < boxes.Length; i++)
			{
				boxes[i] = colliders[i].WorldBounds();
			}
			Dictionary<long, Contact> current = new Dictionary<long, Contact>();
			List<Contact> order = new List<Contact>();
			List<Contact> entered = new List<Contact>();
			List<Rigidbody> resting = new List<Rigidbody>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Rigidbody bodyA = colliders[i].attachedRigidbody;
					Rigidbody bodyB = colliders[j].attachedRigidbody;
					if (((object)bodyA == null && (object)bodyB == null) || ReferenceEquals(bodyA, bodyB) || !boxes[i].Intersects(boxes[j]))
					{
						continue;
					}
					long key = Key(colliders[i], colliders[j]);
					Contact contact;
					if (!s_Contacts.TryGetValue(key, out contact))
					{
						contact = new Contact();
						contact.a = colliders[i];
						contact.b = colliders[j];
						contact.trigger = colliders[i].isTrigger || colliders[j].isTrigger;
						entered.Add(contact);
					}
					Place(contact, boxes[i], boxes[j]);
					current[key] = contact;
					order.Add(contact);
					if (!contact.trigger)
					{
						Rests(bodyA, boxes[i], boxes[j], resting);
						Rests(bodyB, boxes[j], boxes[i], resting);
					}
				}
			}
			List<Contact> previous = s_ContactOrder;
			Dictionary<long, Contact> previousKeys = s_Contacts;
			s_Contacts = current;
			s_ContactOrder = order;
			foreach (Contact contact in order)
			{
				Send(contact, entered.Contains(contact) ? "Enter" : "Stay");
			}
			foreach (Contact contact in previous)
			{
				if (!current.ContainsKey(Key(contact.a, contact.b)))
				{
					contact.touching = false;
					Send(contact, "Exit");
				}
			}
			previousKeys.Clear();
			foreach (Rigidbody body in resting)
			{
				Vector3 flat = new Vector3(body.velocity.x, 0f, body.velocity.z);
				float speed = flat.magnitude;
				if (speed > 0f)
				{
					body.velocity -= flat * (Mathf.Min(speed, 0.6f * 9.81f * Time.s_FixedDeltaTime) / speed);
				}
			}
		}

		/// <summary>
		/// A body rests on the other collider when that one's top is no higher than the body's middle;
		/// each resting body is slowed once a step by Unity's default dynamic friction (0.6) times
		/// gravity (9.81), down to 0.
		/// </summary>
		private static void Rests(Rigidbody body, Bounds box, Bounds otherBox, List<Rigidbody> resting)
		{
			if ((object)body != null && !body.isKinematic && otherBox.max.y <= box.center.y && !resting.Contains(body))
			{
				resting.Add(body);
			}
		}

		private static long Key(Collider a, Collider b)
		{
			long first = Math.Min(a.GetInstanceID(), b.GetInstanceID());
			long second = Math.Max(a.GetInstanceID(), b.GetInstanceID());
			return (first << 32) | second;
		}

		/// <summary>The point is the centre of the overlap box; the normal, along its thinnest side, points from b to a.</summary>
		private static void Place(Contact contact, Bounds a, Bounds b)
		{
			Vector3 low = Vector3.Max(a.min, b.min);
			Vector3 high = Vector3.Min(a.max, b.max);
			Vector3 overlap = high - low;
			contact.touching = true;
			contact.point = (low + high) * 0.5f;
			int axis = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : (overlap.y <= overlap.z ? 1 : 2);
			contact.normal = Unit(axis, Axis(a.center, axis) >= Axis(b.center, axis) ? 1f : -1f);
		}

		private static void Send(Contact contact, string phase)
		{
			Deliver(contact, contact.a, contact.b, phase, 1f);
			Deliver(contact, contact.b, contact.a, phase, -1f);
		}

		/// <summary>To the collider's object and, when its rigidbody sits on an ancestor, to that object too.</summary>
		private static void Deliver(Contact contact, Collider self, Collider other, string phase, float side)
		{
			if (!Object.Alive(self))
			{
				return;
			}
			object arg = other;
			Type argType = typeof(Collider);
			string message = "OnTrigger" + phase;
			if (!contact.trigger)
			{
				arg = MakeCollision(contact, self, other, side);
				argType = typeof(Collision);
				message = "OnCollision" + phase;
			}
			Messages.SendToObject(self.gameObject, message, arg, argType);
			Rigidbody body = self.attachedRigidbody;
			if ((object)body != null && !ReferenceEquals(body.gameObject, self.gameObject))
			{
				Messages.SendToObject(body.gameObject, message, arg, argType);
			}
		}

		private static Collision MakeCollision(Contact contact, Collider self, Collider other, float side)
		{
			Collision collision = new Collision();
			collision.m_Collider = other;
			Rigidbody selfBody = self.attachedRigidbody;
			Rigidbody otherBody = other.attachedRigidbody;
			collision.m_RelativeVelocity = ((object)otherBody == null ? Vector3.zero : otherBody.velocity) - ((object)selfBody == null ? Vector3.zero : selfBody.velocity);
			collision.m_Contacts = new ContactPoint[contact.touching ? 1 : 0];
			if (contact.touching)
			{
				collision.m_Contacts[0].m_Point = contact.point;
				collision.m_Contacts[0].m_Normal = contact.normal * side;
				collision.m_Contacts[0].m_ThisCollider = self;
			}
			return collision;
		}

		/// <summary>
		/// A click goes through the switched-on cameras on active objects by depth, highest first;
		/// the first whose ray hits a collider on a layer it shows sends OnMouseDown, OnMouseUp and
		/// OnMouseUpAsButton to that collider's object.
		/// </summary>
		internal static void Click(Vector3 screenPosition)
		{
			List<Camera> cameras = new List<Camera>();
			foreach (GameObject go in Engine.s_Objects)
			{
				Camera camera = go.GetComponent<Camera>();
				if (camera != null && camera.enabled && go.IsActiveInHierarchy())
				{
					int at = cameras.Count;
					while (at > 0 && cameras[at - 1].depth < camera.depth)
					{
						at--;
					}
					cameras.Insert(at, camera);
				}
			}
			foreach (Camera camera in cameras)
			{
				Ray ray = camera.ScreenPointToRay(screenPosition);
				RaycastHit hit;
				if (Cast(ray.origin, ray.direction, Mathf.Infinity, camera.cullingMask, out hit))
				{
					GameObject target = hit.collider.gameObject;
					Messages.SendToObject(target, "OnMouseDown", null, null);
					Messages.SendToObject(target, "OnMouseUp", null, null);
					Messages.SendToObject(target, "OnMouseUpAsButton", null, null);
					return;
				}
			}
		}
	}
}
