// Stand-in for Unity's engine: colliders (shape data only; no physics simulation headless).
namespace UnityEngine
{
	public class Collider : Component
	{
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center = Vector3.zero;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}
}
