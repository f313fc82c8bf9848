using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/Tap")]
public class TBTap : TBComponent
{
    // # of times the user has to tap a finger for the gesture to be valid
    public int tapCount = 1;

    // SendMessage/BroadcastMessage parameters
	public Message message = new Message("OnTap");

    // Raised when this gesture is recognized
    public event EventHandler<TBTap> OnTap;

    public bool RaiseTap( int fingerIndex, Vector2 fingerPos, int tapCount )
    {
        // Taps with a different count are rejected, so a double tap never raises a single-tap
        // component.
        if( tapCount != this.tapCount )
            return false;

        FingerIndex = fingerIndex;
        FingerPos = fingerPos;

        if( OnTap != null )
            OnTap( this );

        Send(message);
        return true;
    }
}
