using UnityEngine;

/// <summary>
/// A contender car; MissionPoint counts it as blocking only while it lives.
/// </summary>
public class CarSSAI : MonoBehaviour
{
	public bool death;
}
