using UnityEngine;

/// <summary>
/// Gives a toggle's sprite the checked or unchecked look from the UIToggle on the same object.
/// </summary>
public class UIToggledComponentsSprite : MonoBehaviour
{
	public UISprite target;
	public string checkedSprite = string.Empty;
	public string uncheckedSprite = string.Empty;

	public void Toggle()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		target.spriteName = toggle.value ? checkedSprite : uncheckedSprite;
	}
}
