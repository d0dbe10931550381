/*
 * Initializes ZalreLia.ZalreLiaManager in Awake, calls BaseScreen.SelectDefaultLangauge in Start,
 * then loads the GameMenu scene.
 */
using UnityEngine;

public class Menu3DLoading : MonoBehaviour 
{
	void Awake()
	{
		ZalreLia.ZalreLiaManager.Initialize();
	}

	void Start () 
	{
		BaseScreen.SelectDefaultLangauge();
		Invoke("LoadGameMenu", 0.0f);
	}
	
	void Update () 
	{
	}

	void LoadGameMenu()
	{
		Application.LoadLevel("GameMenu");
	}
}
