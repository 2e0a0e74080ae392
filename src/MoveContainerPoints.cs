using UnityEngine;

public partial class MoveContainer
{
    // The far end of the move; the start is where the object stands when it starts.
    public Vector3 pointB;
}
