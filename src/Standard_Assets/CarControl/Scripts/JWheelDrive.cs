using UnityEngine;

/// <summary>
/// J wheel drive.
/// </summary>
public enum JWheelDrive
{
	/// <summary>
	/// Selects which wheels are driven; All covers Front and Back.
	/// </summary>
	Front,
	Back,
	All
}
