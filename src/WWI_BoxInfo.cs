using UnityEngine;

/// <summary>
/// Marks a wrong-way gate box with the index of its point.
/// </summary>
public class WWI_BoxInfo : MonoBehaviour
{
    public int _index;
}
