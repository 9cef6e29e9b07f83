/*
 * Checks small helpers. NotificationDispatcher keeps separate receivers per type. Start-up
 * components are checked after one frame: HeapExpander is gone, the target frame rate is set, and
 * DisperseOnLoad has unparented its child. EditorCamera moves only under a modifier, and
 * ScrollingList stops at its start height. The heard list collects what the handlers receive, so
 * the dispatcher test can compare the full sequence.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UtilityTests : GameTest
{
	List<string> heard = new List<string>();

	void Hear(string data, string context) { heard.Add(data + context); }
	void HearNumber(int data, string context) { heard.Add("number"); }

	[Fact]
	public void TheDispatcherPostsToTheReceiversOfItsTypeUntilRemoved()
	{
		NotificationDispatcher<string>.AddReceiver(Hear);
		NotificationDispatcher<int>.AddReceiver(HearNumber);
		NotificationDispatcher<string>.Post("a", "1");
		// Removal uses a new delegate of the same method and target, which compares equal, so Hear
		// is removed.
		NotificationDispatcher<string>.RemoveReceiver(new NotificationListener<string>(Hear));
		NotificationDispatcher<int>.RemoveReceiver(HearNumber);
		NotificationDispatcher<string>.Post("b", "2");
		// Only "a1" arrives: no int is posted, and "b2" comes after removal.
		Assert.Equal(new List<string> { "a1" }, heard);
	}

	[Fact]
	public void StartUpHelpersDoTheirOneJob()
	{
		HeapExpander heap = Make<HeapExpander>("Heap");
		Make<FramerateTarget>("Frame rate").target = 30;
		DisperseOnLoad disperse = Make<DisperseOnLoad>("Disperse");
		Transform child = Make("Child", 3, 0, 0).transform;
		child.parent = disperse.transform;
		Host.Frame();
		// After one frame HeapExpander has destroyed its own object.
		Assert.True(heap == null);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.Null(child.parent);
		// The child is unparented and keeps its world x of 3.
		Assert.Equal(3, child.position.x);
	}

	[Fact]
	public void TheEditorCameraDragsOnlyWhileAltTheRightButtonOrTwoTouchesAreHeld()
	{
		Camera camera = MakeCamera("Main Camera", "MainCamera");
		camera.gameObject.AddComponent<EditorCamera>();
		// The Mouse X axis stays at 1. The first frame moves nothing; each frame with Alt, the
		// right button or two touches moves -1, giving -3.
		Input.SetAxis("Mouse X", 1);
		Host.Frame();
		Assert.Equal(0, camera.transform.position.x);
		Input.PressKey(KeyCode.LeftAlt);
		Host.Frame();
		Input.ReleaseKey(KeyCode.LeftAlt);
		Input.PressMouse(1);
		Host.Frame();
		Input.ReleaseMouse(1);
		Input.touchCount = 2;
		Host.Frame();
		Assert.Equal(-3, camera.transform.position.x);
	}

	[Fact]
	public void AScrollingListFollowsTheDragButNeverBelowItsStart()
	{
		ScrollingList list = Make<ScrollingList>("List", 0, 5);
		Host.Frame();
		PressAt(0, 300);
		Input.mousePosition = new Vector3(0, 400, 0);
		Host.Frames(2);
		// The list starts at y 5. A 100 px drag up lifts it 2, and dragging 300 px below the start
		// leaves it at 5.
		Assert.Equal(7, list.transform.position.y, 3);
		Input.mousePosition = new Vector3(0, 0, 0);
		Host.Frames(5);
		Assert.Equal(5, list.transform.position.y);
	}
}
