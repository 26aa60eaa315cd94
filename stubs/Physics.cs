// Stand-in for the Unity engine: plain physics. Bodies move by their velocity and turn by their
// angular velocity each frame; boxes lie along the world axes. A body that starts to overlap a
// trigger sends OnTriggerEnter (OnTriggerExit when it ends); one that runs into a solid box sends
// OnCollisionEnter to both, goes back to where it was and stops.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool freezeRotation;

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 a = min, b = max, c = other.min, d = other.max;
			return a.x < d.x && b.x > c.x && a.y < d.y && b.y > c.y && a.z < d.z && b.z > c.z;
		}

		internal bool Holds(Vector3 p)
		{
			Vector3 a = min, b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
	}

	public class Collision
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
		internal float distance;
	}

	public static class Physics
	{
		// Pairs of boxes that overlap where one is a trigger; each pair is kept in both orders.
		internal static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();

		static BoxCollider[] Boxes()
		{
			return Engine.Live().Select(g => g.GetComponent<BoxCollider>()).Where(b => b != null).ToArray();
		}

		internal static void Step()
		{
			BoxCollider[] boxes = Boxes();
			foreach(Rigidbody body in Engine.Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null).ToArray())
			{
				Transform t = body.transform;
				Vector3 from = t.position;
				Quaternion turnedFrom = t.rotation;
				t.position = from + body.velocity * Time.deltaTime;
				if(!body.freezeRotation && body.angularVelocity.magnitude > 0)
					t.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * Time.deltaTime * Mathf.Rad2Deg, body.angularVelocity) * t.rotation;
				BoxCollider mine = body.GetComponent<BoxCollider>();
				if(mine == null)
					continue;
				foreach(BoxCollider other in boxes.Where(b => b.gameObject != body.gameObject))
				{
					Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(mine, other);
					bool overlaps = mine.Overlaps(other);
					if(overlaps && !touching.Contains(pair))
					{
						if(mine.isTrigger || other.isTrigger)
						{
							touching.Add(pair);
							touching.Add(Tuple.Create(other, mine));
							other.SendMessage("OnTriggerEnter", mine, SendMessageOptions.DontRequireReceiver);
							mine.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							t.position = from;
							t.rotation = turnedFrom;
							body.velocity = Vector3.zero;
							body.angularVelocity = Vector3.zero;
							other.SendMessage("OnCollisionEnter", new Collision { collider = mine }, SendMessageOptions.DontRequireReceiver);
							mine.SendMessage("OnCollisionEnter", new Collision { collider = other }, SendMessageOptions.DontRequireReceiver);
						}
					}
					else if(!overlaps && touching.Contains(pair))
					{
						touching.Remove(pair);
						touching.Remove(Tuple.Create(other, mine));
						other.SendMessage("OnTriggerExit", mine, SendMessageOptions.DontRequireReceiver);
						mine.SendMessage("OnTriggerExit", other, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}

		/// <summary>The nearest box ahead within distance; triggers count, a box holding the origin does not.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			foreach(BoxCollider box in Boxes().Where(b => !b.Holds(origin)))
			{
				Vector3 mn = box.min, mx = box.max;
				float[] lo = { mn.x, mn.y, mn.z }, hi = { mx.x, mx.y, mx.z };
				float near = 0, far = distance;
				for(int i = 0; i < 3 && near <= far; i++)
				{
					if(Math.Abs(d[i]) < 1e-6f)
					{
						if(o[i] < lo[i] || o[i] > hi[i])
							far = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if(near <= far && (hitInfo.collider == null || near < hitInfo.distance))
					hitInfo = new RaycastHit { collider = box, distance = near };
			}
			return hitInfo.collider != null;
		}
	}
}
