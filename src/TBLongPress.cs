/*
 * Long-press gesture component that stores the finger data, then notifies event listeners and
 * sends the configured message.
 */
using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/LongPress")]
public class TBLongPress : TBComponent
{
    // SendMessage/BroadcastMessage parameters
	public Message message = new Message("OnLongPress");

    // Raised when this gesture is recognized
    public event EventHandler<TBLongPress> OnLongPress;

    public bool RaiseLongPress(int fingerIndex, Vector2 fingerPos )
    {
        FingerIndex = fingerIndex;
        FingerPos = fingerPos;

        if( OnLongPress != null )
            OnLongPress( this );

        Send(message);
        // Always reports the gesture as handled.
        return true;
    }
}
