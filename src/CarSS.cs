using UnityEngine;

/// <summary>
/// The player's car: its health, from 1 down to 0, and whether it touches anything now.
/// </summary>
public class CarSS : MonoBehaviour
{
	private float health = 1.0f;
	private int contacts = 0;

	public bool IsDead
	{
		get { return health <= 0; }
	}

	public float GetHealth()
	{
		return health;
	}

	/// <summary>
	/// Hits after death change nothing, so a death is counted once.
	/// </summary>
	public void OnHit(float damage)
	{
		if(IsDead)
			return;

		health = Mathf.Max(health - damage, 0);
		if(IsDead)
			Statistics.IncDeaths();
	}

	public bool IsInterplay()
	{
		return contacts > 0;
	}

	void OnCollisionEnter(Collision collision)
	{
		contacts++;
	}

	void OnCollisionExit(Collision collision)
	{
		contacts--;
	}
}
