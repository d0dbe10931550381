using UnityEngine;

public class URFMoreGamesNew : MonoBehaviour 
{
	
	public GameObject MoreGameBtn;				// More game buttons
	public UITexture MoreGameImage;				// More game preview image
    public Camera m_camera;

	// Use this for initialization
	void Start ()
    {
        FenvoMex.RGMoreGameManger.Initialize(FenvoMex.MOREGAMES_ORIENTATION.LANDSCAPE);
        // The button stays hidden until ShowButton confirms a preview image exists.
        NGUITools.SetActive(MoreGameBtn, false); // Setting off the Gui Btn of more games
        FenvoMex.RGMoreGameManger.Instance.SetGUICamera(m_camera);
		// The short delay gives Initialize time before its state is read.
		Invoke("ShowButton", 0.1f);		// Invoking function
	}

	void ShowButton()
	{
        if (FenvoMex.RGMoreGameManger.Instance.bIsMoreGameInitilized)      // Checking weather it is itialized or not
		{
			if(FenvoMex.RGMoreGameManger.Instance.GetMoreGamePreviewImage() != null) // Checking its preview image
			{
                NGUITools.SetActive(MoreGameBtn, true);		// Setting button active if preview image is available
			}
			else
			{
                NGUITools.SetActive(MoreGameBtn, false);	// Setting Btn off if preview image is not available
			}
            FenvoMex.RGMoreGameManger.Instance.ShowMoreGamesOnLaunch();						// Displaying more games
			SetTextureMoreGames();								// Setting the preview image texture
		}
		else
		{
            NGUITools.SetActive(MoreGameBtn, false);					// Setting Btn off if More Games are not Initialzied
		}
	}

	//Call back of the Button
	public void OnClick()
	{
        ShowMoreGames();
	}

	void OnEnable()
	{
        // Paired with the unsubscribe in OnDisable so a disabled object gets no close events.
        FenvoMex.RGMoreGameManger.OnMoreGameClose += OnMoreGamesClose;					// Subsribing to the event to know when its closed
        if(FenvoMex.RGMoreGameManger.Instance.bIsMoreGameInitilized)
		{
			Invoke("SetTextureMoreGames",0.1f);												// Set Preview Image if Initialzied
		}
	}

	void OnDisable()
	{
        FenvoMex.RGMoreGameManger.OnMoreGameClose -= OnMoreGamesClose;				// Unsubscribing the event on disable
	}
	
	void SetTextureMoreGames()
	{
        Texture2D previewImg = FenvoMex.RGMoreGameManger.Instance.GetMoreGamePreviewImage();
		if(previewImg != null)
		{
			MoreGameImage.mainTexture = previewImg;							// Preview Image set
		}
		else
		{
            NGUITools.SetActive(MoreGameBtn, false);						// Setting Btn off if preview image is not received
		}
	}

	public void ShowMoreGames()
	{
        FenvoMex.RGMoreGameManger.Instance.ShowMoreGames();				// Showing more games
	}

	public void OnMoreGamesClose()
	{
        if (FenvoMex.RGMoreGameManger.Instance.bIsMoreGameInitilized)	//clost event of more games
		{
			// Reloads the preview after closing, hiding the button if the image is no longer
			// available.
			SetTextureMoreGames();						// Reset texture
		}
	}
}
