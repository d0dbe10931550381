/*
 * Draws an immediate-mode debug menu on every OnGUI pass. Its buttons toggle the swipe-or-button
 * input flag in Globals, switch the level between the garage arena and the ruined temple scenes,
 * and flip Globals.m_animationType between 1 and 2. PLAY stores the chosen scene name in
 * Globals.NextLeveltoLoad and then loads the "Loading" scene.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;


public class NavigationController : MonoBehaviour
{
	public GUIStyle My_style_label;
	/// <summary>
	/// Starts on the garage arena, matching m_bISGarageLevel = true, so the first press switches to
	/// the temple scene.
	/// </summary>
	string m_strIngameLevelName = Strings.GetSceneString (eScenes.GARAGE_ARENA);
	bool m_bISGarageLevel = true;


	/// <summary>
	/// The initial label does not read Globals.bIsSwipeInput. It only reflects the flag after the
	/// first press.
	/// </summary>
	string inputType = "Swipe Based Input";

	void OnGUI()
	{
		// GUI.skin can only be read during OnGUI, so the style is built here on the first pass and
		// reused afterwards.
		if (My_style_label == null) {
			My_style_label = new GUIStyle(GUI.skin.label);
			My_style_label.alignment = TextAnchor.MiddleCenter;
			My_style_label.wordWrap = true;
			My_style_label.stretchWidth = true;
		}

		GUI.Label (new Rect (Screen.width /4, 40,300,40), "Select input style".ToUpper(), My_style_label);

		if (GUI.Button (new Rect (Screen.width /4, 100,300,80), inputType) ) {
			Globals.bIsSwipeInput = !Globals.bIsSwipeInput;
		
			if (Globals.bIsSwipeInput) 
			{
				inputType = " Swipe Based Input";
			} 
			else 
			{
				inputType = "Button Base Input";
			}
		}
		GUI.Label (new Rect (Screen.width /4, 200,300,40), "Select LEVEL".ToUpper(), My_style_label);

		if (GUI.Button (new Rect (Screen.width /4, 240,300,80), "Level Name : " + m_strIngameLevelName) )
		{
			m_bISGarageLevel = !m_bISGarageLevel;

			if (m_bISGarageLevel) 
			{
				m_strIngameLevelName = Strings.GetSceneString (eScenes.GARAGE_ARENA);
			} 
			else 
			{
				m_strIngameLevelName = Strings.GetSceneString (eScenes.TEMPLE_RUINED);
			}
		}

		

		// Any value other than 1, including an unset 0, becomes 1. The button therefore cycles 1,
		// 2, 1.
		if (GUI.Button (new Rect (Screen.width /4, 340,300,80), "AnimationType : " + Globals.m_animationType) )
		{
			if (Globals.m_animationType == 1) 
			{
				Globals.m_animationType = 2;
			}
			else 
			{
				Globals.m_animationType = 1;
			}
		}

		if (GUI.Button (new Rect (Screen.width /4, 440, 300, 80), "PLAY") )
		{
			Globals.NextLeveltoLoad = m_strIngameLevelName;
		
			// The scene name is stored before the load begins.
			Application.LoadLevel ("Loading");
		}
	}
}
