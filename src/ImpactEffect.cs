/*
 * Shrinks the object's X and Y scale linearly from StartScale to EndScale over Duration seconds,
 * then snaps to EndScale and stops; SetEnable(true) restarts it.
 */
using UnityEngine;

public class ImpactEffect : MonoBehaviour
{
    public float Duration = 0.25f;
    public Vector3 StartScale = new Vector3(3, 3, 1);
    public Vector3 EndScale = new Vector3(1, 1, 1);
    private float ElapsedTime = 0  ;
    private float ScaleIncrementFactorInX;
    private float ScaleIncrementFactorInY;
    private bool isEnable = true;

    void Awake()
    {
        // The rates are fixed here, so changing Duration or the scales after Awake does not change
        // them; the defaults give (3-1)/0.25 = 8 units per second.
        ScaleIncrementFactorInX = (StartScale.x - EndScale.x) / Duration;
        ScaleIncrementFactorInY = (StartScale.y - EndScale.y) / Duration;
    }

    void Start()
    {
        SetEnable(true);
    }

    public void SetEnable(bool flag)
    {
        if (flag)
        {
            transform.localScale = StartScale;
            isEnable = true;
            ElapsedTime = 0;
        }
        else
        {
            isEnable = false;
        }
    }

    void Update()
    {
        if (isEnable)
        {
            if (ElapsedTime <= Duration)
            {                
                // Z is forced to 1, and the last step can pass EndScale slightly before the else
                // branch snaps it.
                float x = transform.localScale.x - ScaleIncrementFactorInX * Time.deltaTime;
                float y = transform.localScale.y - ScaleIncrementFactorInY * Time.deltaTime;
                transform.localScale = new Vector3(x, y, 1);
                ElapsedTime = ElapsedTime + Time.deltaTime ;
            }
            else
            {
                transform.localScale = EndScale;
                isEnable = false;
            }
        }
    }
}
