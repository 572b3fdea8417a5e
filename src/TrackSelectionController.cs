using UnityEngine;

/// <summary>
/// Has no members; Scenes builds it as an inactive panel under the canvas.
/// </summary>
public class TrackSelectionController : MonoBehaviour
{
}
