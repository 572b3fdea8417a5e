using UnityEngine;

/// <summary>
/// Marks a checkpoint with its order on the track.
/// </summary>
public class RankCheckpointInfo : MonoBehaviour
{
    public int _index;
}
