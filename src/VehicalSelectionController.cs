using UnityEngine;

/// <summary>
/// Has no members; menu navigation shows and hides its panel.
/// </summary>
public class VehicalSelectionController : MonoBehaviour
{
}
