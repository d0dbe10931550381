using UnityEngine;

/// <summary>
/// The fight's gesture input ("Gesture Input Handler", beside the gesture recogniser): hands the
/// recogniser to the swipe buffer and each recognised swipe direction to it.
/// </summary>
public class GestureInputHandler : MonoBehaviour
{
	void Start()
	{
		SwipeInputBuffer.Init();
		SwipeInputBuffer.Instance.Init(GetComponent<BasicGesturesSample>());
	}

	void OnSwipe(FingerGestures.SwipeDirection direction)
	{
		SwipeInputBuffer.Instance.AddInputToBuffer(direction);
	}
}
