/*
 * Holds one game's presentation data set in the Inspector: a name, icon and banner image settings,
 * an ad flag, store links, an id, and colours and text for the download button, arrow, page dots
 * and close button. Unity serializes the private fields so the Inspector can edit them, and
 * read-only properties expose them to code. The two textures and Index are filled at runtime
 * instead.
 */
using UnityEngine;

namespace FenvoMex
{
    [System.Serializable]
    public class StructGameInfo
    {
        #region PUBLIC MEMBERS

        /// <summary>
        /// Public so code can assign loaded textures at runtime, while HideInInspector keeps them
        /// out of the Inspector.
        /// </summary>
        [UnityEngine.HideInInspector]
        public Texture2D m_Image;
        [UnityEngine.HideInInspector]
        public Texture2D m_Icon;
        #endregion

        #region PRIVATE MEMBERS

        [UnityEngine.SerializeField]
        private string m_GameName;

        /// <summary>
        /// Each override flag pairs with the image name that follows it, and both are returned
        /// unchanged by their properties.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool m_bOverrideIconImage;

        [UnityEngine.SerializeField]
        private string m_IconImageName;

        [UnityEngine.SerializeField]
        private bool m_bOverrideBannerImage;

        [UnityEngine.SerializeField]
        private string m_BannerImageName;

        [UnityEngine.SerializeField]
        private bool m_bShowAd;

        [UnityEngine.SerializeField]
        private string m_AppleStoreLink;

        [UnityEngine.SerializeField]
        private string m_GooglePlayStoreLink;

        [UnityEngine.SerializeField]
        private string m_AmazonStoreLink;

        [UnityEngine.SerializeField]
        private string m_SamsungStoreLink;

        [UnityEngine.SerializeField]
        private int m_GameId;

        [UnityEngine.SerializeField]
        private string m_DownloadBtnTxt;

        /// <summary>
        /// A colour never set in the Inspector keeps Color's default of all zeros, which is fully
        /// transparent.
        /// </summary>
        [UnityEngine.SerializeField]
        private Color m_DownloadBtnColor;

        [UnityEngine.SerializeField]
        private Color m_DownloadBtnTxtColor;

        [UnityEngine.SerializeField]
        private Color m_ArrowColor;

        [UnityEngine.SerializeField]
        private Color m_DotSelectedColor;

        [UnityEngine.SerializeField]
        private Color m_DotUnSelectedColor;

        [UnityEngine.SerializeField]
        private Color m_CloseBtnColor;

        #endregion

        #region Public Properties
        /// <summary>
        /// Unity does not serialize auto-properties, so this is 0 until code assigns it.
        /// </summary>
        public int Index { get; set; }
        public bool bOverrideIconImage
        {
            get
            {
                return m_bOverrideIconImage;
            }
        }
        public bool bOverrideBannerImage
        {
            get
            {
                return m_bOverrideBannerImage;
            }
        }
        public string IconImageName
        {
            get
            {
                return m_IconImageName;
            }
        }
        public string BannerImageName
        {
            get
            {
                return m_BannerImageName;
            }
        }
        public bool bShowAdImage
        {
            get
            {
                return m_bShowAd;
            }
        }
        /// <summary>
        /// Returns the Google Play link field.
        /// </summary>
        public string StoerURL
        {
            get
            {
                return m_GooglePlayStoreLink;
            }
        }
        public int GameId
        {
            get
            {
                return m_GameId;
            }
        }
        public Color DownloadBtnColor
        {
            get
            {
                return m_DownloadBtnColor;
            }
        }
        public Color DownloadBtnTxtColor
        {
            get
            {
                return m_DownloadBtnTxtColor;
            }
        }
        public Color ArrowColor
        {
            get
            {
                return m_ArrowColor;
            }
        }
        public Color DotSelectedColor
        {
            get
            {
                return m_DotSelectedColor;
            }
        }
        public Color DotUnSelectedColor
        {
            get
            {
                return m_DotUnSelectedColor;
            }
        }

        public Color CloseBtnColor
        {
            get
            {
                return m_CloseBtnColor;
            }
        }

        public string DownloadBtnTxt
        {
            get
            {
                return m_DownloadBtnTxt;
            }
        }
        #endregion
    }
}
