/*
 * Cycles three child objects, HandAnim0 to HandAnim2: when the static HandAnimation.AnimationOver
 * event reports that one finished, only the next stays active, wrapping from the last back to the
 * first.
 */
using UnityEngine;

public class StoreHand : MonoBehaviour
{
    Transform[] HandAnim = new Transform[3];

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 3; i++)
        {
            // Find searches direct children only, so each HandAnim object must sit right under
            // this transform.
            HandAnim[i] = this.transform.Find("HandAnim" + i);
        }
    }

    /// <summary>
    /// Pairing this with the removal in OnDisable stops the static event from calling a disabled or
    /// destroyed object.
    /// </summary>
    void OnEnable()
    {
        HandAnimation.AnimationOver += MyAnimationOver;
    }

    void OnDisable()
    {
        HandAnimation.AnimationOver -= MyAnimationOver;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void MyAnimationOver(string go)
    {
        
        // Any other name leaves all three untouched.
        switch (go)
        {
            case "HandAnim0":
                {
                    HandAnim[0].gameObject.SetActive(false);
                    HandAnim[1].gameObject.SetActive(true);
                    HandAnim[2].gameObject.SetActive(false);
                    break;
                }
            case "HandAnim1":
                {
                    HandAnim[0].gameObject.SetActive(false);
                    HandAnim[1].gameObject.SetActive(false);
                    HandAnim[2].gameObject.SetActive(true);
                    break;
                }
            case "HandAnim2":
                {
                    HandAnim[0].gameObject.SetActive(true);
                    HandAnim[1].gameObject.SetActive(false);
                    HandAnim[2].gameObject.SetActive(false);
                    break;
                }
        }

    }
}
