using UnityEngine;

/// <summary>
/// Holds the ArrowPoint reference for a vehicle.
/// </summary>
public class VehicleInfo : MonoBehaviour
{
    public ArrowPoint arrow;

	// Use this for initialization
	void Start ()
    {
	
	}
}
