using UnityEngine;

/// <summary>
/// The showcase camera orbiting a robot: a swipe inside the swipe area (SwipeController) turns the
/// camera around m_Vec3LookAtPos while rotateCamera is set, and the camera keeps looking at it.
/// </summary>
public class DealerCameraController : SwipeController
{
	public const float DegreesPerPixel = 0.25f;

	public bool rotateCamera;

	Transform m_Target;

	public void InitCameraController(Transform target, Vector3 lookAtPos, float fleftOffset, float fbottomOffset, float frightOffset, float ftopOffset)
	{
		m_Target = target;
		InitSwipeController(lookAtPos, fleftOffset, fbottomOffset, frightOffset, ftopOffset);
		rotateCamera = true;
	}

	protected override void Update()
	{
		base.Update();
		if (m_Target == null || !rotateCamera || (SwipeState != eSwipeState.IN_SWIPE && SwipeState != eSwipeState.END_SWIPE))
		{
			return;
		}
		float turn = m_Vect2_SwipePositionDelta.x * DegreesPerPixel * Mathf.Deg2Rad;
		Vector3 offset = transform.position - m_Vec3LookAtPos;
		float sin = (float)System.Math.Sin(turn);
		float cos = (float)System.Math.Cos(turn);
		transform.position = m_Vec3LookAtPos + new Vector3(offset.x * cos - offset.z * sin, offset.y, offset.x * sin + offset.z * cos);
		transform.LookAt(m_Vec3LookAtPos);
	}
}
