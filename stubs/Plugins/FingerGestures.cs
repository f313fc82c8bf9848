// Stand-in for the FingerGestures plug-in: its static finger events, raised by the host's part (the touch screen), and TBComponent.
using UnityEngine;

public static class FingerGestures
{
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerLongPressEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerLongPressEventHandler OnFingerLongPress;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;

	/// <summary>
	/// Nothing detects touches in this stub: each event fires only when a Raise method is called.
	/// The real plug-in raises these events from its own input tracking.
	/// </summary>
	public static void RaiseFingerDown(int fingerIndex, Vector2 fingerPos) { if (OnFingerDown != null) OnFingerDown(fingerIndex, fingerPos); }
	public static void RaiseFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown) { if (OnFingerUp != null) OnFingerUp(fingerIndex, fingerPos, timeHeldDown); }
	public static void RaiseFingerLongPress(int fingerIndex, Vector2 fingerPos) { if (OnFingerLongPress != null) OnFingerLongPress(fingerIndex, fingerPos); }
	public static void RaiseFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos) { if (OnFingerDragBegin != null) OnFingerDragBegin(fingerIndex, fingerPos, startPos); }
	public static void RaiseFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta) { if (OnFingerDragMove != null) OnFingerDragMove(fingerIndex, fingerPos, delta); }
}

public class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>(T sender) where T : TBComponent;

	public class Message
	{
		public string methodName;
		public Message(string methodName) { this.methodName = methodName; }
	}

	public int FingerIndex;
	public Vector2 FingerPos;

	protected void Send(Message msg)
	{
		gameObject.SendMessage(msg.methodName, this);
	}
}
