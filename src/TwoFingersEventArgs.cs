/*
 * Declares gesture reset modes and the phases for continuous gestures, finger hover and finger
 * motion, along with the states of gesture recognition.
 */
using UnityEngine;

public enum GestureResetMode {
    Default,
    NextFrame,
    EndOfTouchSequence
}

public enum ContinuousGesturePhase {
    None,
    Started,
    Updated,
    Ended
}

public enum FingerHoverPhase {
    None,
    Enter,
    Exit
}

public enum FingerMotionPhase {
    None,
    Started,
    Updated,
    Ended
}

public enum GestureRecognitionState {
    Ready,
    Started,
    InProgress,
    Failed,
    Ended,
    //in continuous gestures, Ended = Recognized
    Recognized = Ended
}
