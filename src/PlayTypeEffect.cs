/*
 * Reveals a UILabel's processed text one character at a time, playing a typing sound per step and
 * pausing longer after sentence ends. Start captures and clears the text, and PlayEffect starts
 * playback; a touch skips ahead, after which the static TextFinished event fires and the component
 * disables itself.
 */
using System;
using UnityEngine;

public class PlayTypeEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	private UILabel mLabel;
	private string mText;
	private int mOffset;
	private float mNextChar;
	private bool mPlay;
	private bool bProcess;

	public static event Action TextFinished;

	public void PlayEffect()
	{
		this.bProcess = true;
		this.mPlay = true;
	}

	private void Start()
	{
		this.mLabel = base.GetComponent<UILabel>();
		this.mText = this.mLabel.processedText;
		this.mLabel.text = string.Empty;
		this.bProcess = true;
	}

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			SkipTextAnimation();
		}
		if (this.bProcess)
		{
			this.mOffset = 0;
			this.bProcess = false;
		}
		if (this.mPlay)
		{
			if (this.mOffset < this.mText.Length && mNextChar <= RealTime.time)
			{
				// Clamping to at least 1 avoids division by zero; at 40 characters per second each
				// step waits 0.025 s, and a period waits 0.1 s.
				charsPerSecond = Mathf.Max(1, charsPerSecond);
				float num = 1f / charsPerSecond;
				char c = this.mText[this.mOffset];
				if (c == '.' || c == '\n' || c == '!' || c == '?')
				{
					num *= 4f;
				}
				// NGUI may move mOffset past a markup symbol starting here, so tags are not typed
				// out.
				NGUIText.ParseSymbol(this.mText, ref this.mOffset);
				this.mNextChar = RealTime.time + num;
				this.mOffset++;
				if (this.mOffset > 0 && this.mOffset < this.mText.Length)
				{
					Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_text_type);
				}
				else
				{
					if (TextFinished != null)
					{
						TextFinished();
					}
					MasterAudio.StopAllOfSound(eGroopName.MenuSFX.ToString());
					base.enabled = false;
				}
			}
			this.mLabel.text = this.mText.Substring(0, this.mOffset);
		}
	}

	public void SkipTextAnimation()
	{
		// One character is left so that the next timed step takes the end-of-text branch.
		mOffset = this.mText.Length - 1;
	}
}
