using UnityEngine;

/// <summary>
/// One of a group of sibling objects of which one shows at a time (the buff slot effects):
/// Toggle shows this one and hides its siblings.
/// </summary>
public class ToggleGameObject : MonoBehaviour
{
	public void Toggle()
	{
		Transform parent = transform.parent;
		if (parent != null)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform sibling = parent.GetChild(i);
				if (sibling != transform)
				{
					sibling.gameObject.SetActive(false);
				}
			}
		}
		gameObject.SetActive(true);
	}
}
