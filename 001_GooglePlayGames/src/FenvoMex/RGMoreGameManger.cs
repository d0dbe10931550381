using System;
using UnityEngine;

namespace FenvoMex
{
	public class RGMoreGameManger
	{
		public static event Action OnMoreGameClose;

		private static RGMoreGameManger m_Instance;

		public static RGMoreGameManger Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new RGMoreGameManger();
				}
				return m_Instance;
			}
		}

		public bool bIsMoreGameInitilized;

		private MOREGAMES_ORIENTATION m_Orientation;
		private Camera m_GUICamera;
		private Texture2D m_PreviewImage;

		public static void Initialize(MOREGAMES_ORIENTATION orientation)
		{
			Instance.m_Orientation = orientation;
		}

		public void SetGUICamera(Camera guiCamera)
		{
			m_GUICamera = guiCamera;
		}

		public Texture2D GetMoreGamePreviewImage()
		{
			return m_PreviewImage;
		}

		public void ShowMoreGamesOnLaunch()
		{
			throw new NotImplementedException("J39");
		}

		public void ShowMoreGames()
		{
			throw new NotImplementedException("J39");
		}
	}
}
