// Stand-in for the NGUI tween components TweenScale and TweenPosition: nothing animates. Playing one
// enables it, and it remembers for the host whether it was last played in reverse.
using UnityEngine;

public class UITweener : Behaviour
{
    public bool Reversed;
    public void PlayForward() { enabled = true; Reversed = false; }
    public void PlayReverse() { enabled = true; Reversed = true; }
    public void ResetToBeginning() { }
}

public class TweenScale : UITweener { }
public class TweenPosition : UITweener { }
