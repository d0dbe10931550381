/*
 * Checks the bounded swipe queue: with capacity 2 a third enqueue is dropped, contents are listed
 * oldest first, and Dequeue returns the oldest node.
 */
using Custom.InputTree;
using Xunit;

public class InputTreeTests
{
	static CustomTreeStructure Node(FingerGestures.SwipeDirection dir)
	{
		CustomTreeStructure node = new CustomTreeStructure();
		node.SwipeDirection = dir;
		return node;
	}

	[Fact]
	public void SwipeQueueDropsInputOnceFullAndKeepsOrder()
	{
		CustomQueueStructure queue = new CustomQueueStructure(2);
		queue.Enqueue(Node(FingerGestures.SwipeDirection.Up));
		queue.Enqueue(Node(FingerGestures.SwipeDirection.Left));
		queue.Enqueue(Node(FingerGestures.SwipeDirection.Down));

		Assert.Equal(2, queue.Count);
		// Each direction in the contents string is followed by a comma, including the last one.
		Assert.Equal("Up,Left,", queue.GetQueueContents());
		Assert.Equal(FingerGestures.SwipeDirection.Up, queue.Dequeue().SwipeDirection);
		Assert.Equal(1, queue.Count);
	}
}
