using UnityEngine;

public class StayAboveGround : MonoBehaviour
{
	private Transform collisionSphere = null;
	private Transform sphereCollisionFollowTransform = null;
	private float sphereRadius = 0f;
	private static float yPosGround = 0;
	public static float GroundYPos
	{
		get { return StayAboveGround.yPosGround; }
		set 
		{
			StayAboveGround.yPosGround = value;
		}
	}

	// Use this for initialization
	void Start ()
	{
        if (collisionSphere == null || sphereCollisionFollowTransform == null)
        {
            // The component stays off until Setup supplies both transforms.
            enabled = false;
        }

	}
	
	// Update is called once per frame
	void Update () 
	{
	    if (collisionSphere != null && sphereCollisionFollowTransform != null)
        {
            this.collisionSphere.position = this.sphereCollisionFollowTransform.position;
        }
	}



    public void Setup(Transform sphere, Transform followTransform)
    {
        this.collisionSphere = sphere;
        this.sphereCollisionFollowTransform = followTransform;
        // The radius is read only here, so later changes to the collider's radius are not seen.
        this.sphereRadius = this.collisionSphere.GetComponent<SphereCollider>().radius;
        enabled =true;
    }


	// Update the the restricted position based on the sphere position, if the 
	// sphere is under ground (given the radius of the sphere provided earlier),
	// then alter the y position so that the bottom of the sphere sits ON the 
	// ground plane. 
	public void RestrictBound(ref Vector3 dPosition, eCharacterState state)
	{
		// Determine what the y position should be, based 
		// on the height of the ground and the sphere radius
        float ySphere = this.collisionSphere.position.y + dPosition.y;
        // A negative result means the sphere's bottom would end up below ground level after this
        // move.
        float determinedYPos = ySphere - (this.sphereRadius + yPosGround);
        if(determinedYPos < 0)
        {
            // bounds violation, should make up for it
            if(state != eCharacterState.Stance)
            {
                // Subtracting the negative overshoot lifts the move just enough for the sphere's
                // bottom to rest on the ground. Example: sphere at y 1.0, radius 0.5, ground 0,
                // move -1.0 gives -0.5, so the move becomes -0.5.
                dPosition.y -= determinedYPos;
            }
        }
	}

}
