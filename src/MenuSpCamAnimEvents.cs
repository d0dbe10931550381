/*
 * Forwards fade-in and fade-out calls, each with a duration, to a FadeInOut handle. The handle
 * must be assigned through CameraFadeHandle before either method is called.
 */
using UnityEngine;
public class MenuSpCamAnimEvents : MonoBehaviour
{


    FadeInOut m_objCameraFade;

    public FadeInOut CameraFadeHandle
    {
        get { return m_objCameraFade; }
        set { m_objCameraFade = value; }
    }

    public void FadeInCurrentCut(float fduration)
    {
        m_objCameraFade.FadeIn(fduration);
    }

    public void FadeOutCurrentCut(float fduration)
    {
        m_objCameraFade.FadeOut(fduration);
    }

}
