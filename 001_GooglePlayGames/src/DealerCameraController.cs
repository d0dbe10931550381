using UnityEngine;

/// <summary>
/// The showcase camera orbiting a robot. While swiping is on and rotateCamera is set, a drag turns
/// the camera around m_Vec3LookAtPos (horizontal, in radians from where it started) and moves it up
/// or down (vertical, in units), each kept inside the swipe limits; the camera keeps looking at
/// m_Vec3LookAtPos.
/// </summary>
public class DealerCameraController : MonoBehaviour
{
	public const float DragSpeed = 0.01f;

	public Vector3 m_Vec3LookAtPos;
	public bool rotateCamera;

	Transform m_Target;
	float m_MinX;
	float m_MinY;
	float m_MaxX;
	float m_MaxY;
	float m_OrbitX;
	float m_OrbitY;
	bool m_bSwipeActive;
	Vector3 m_LastMouse;

	public void InitCameraController(Transform target, Vector3 lookAtPos, float minX, float minY, float maxX, float maxY)
	{
		m_Target = target;
		m_Vec3LookAtPos = lookAtPos;
		m_OrbitX = 0f;
		m_OrbitY = 0f;
		ReDefineSwipeController(minX, minY, maxX, maxY);
		rotateCamera = true;
	}

	public void ReDefineSwipeController(float minX, float minY, float maxX, float maxY)
	{
		m_MinX = minX;
		m_MinY = minY;
		m_MaxX = maxX;
		m_MaxY = maxY;
		m_OrbitX = 0f;
		m_OrbitY = 0f;
	}

	public void StartSwipeController()
	{
		m_bSwipeActive = true;
		m_LastMouse = Input.mousePosition;
	}

	public void StopSwipeController()
	{
		m_bSwipeActive = false;
	}

	void LateUpdate()
	{
		if (m_Target == null || !rotateCamera || !m_bSwipeActive)
		{
			m_LastMouse = Input.mousePosition;
			return;
		}
		if (Input.GetMouseButton(0))
		{
			Vector3 delta = Input.mousePosition - m_LastMouse;
			float orbitX = Mathf.Clamp(m_OrbitX + delta.x * DragSpeed, m_MinX, m_MaxX);
			float orbitY = Mathf.Clamp(m_OrbitY + delta.y * DragSpeed, m_MinY, m_MaxY);
			float turn = orbitX - m_OrbitX;
			Vector3 offset = transform.position - m_Vec3LookAtPos;
			float sin = (float)System.Math.Sin(turn);
			float cos = (float)System.Math.Cos(turn);
			offset = new Vector3(offset.x * cos - offset.z * sin, offset.y + (orbitY - m_OrbitY), offset.x * sin + offset.z * cos);
			transform.position = m_Vec3LookAtPos + offset;
			transform.LookAt(m_Vec3LookAtPos);
			m_OrbitX = orbitX;
			m_OrbitY = orbitY;
		}
		m_LastMouse = Input.mousePosition;
	}
}
