using UnityEngine;

public partial class Spawn
{
	/// <summary>
	/// A random point within the spawn point's radius (its z scale, the radius its zombies wander in),
	/// dropped onto the ground below; false when the ray finds no ground.
	/// </summary>
	bool NewPosition(Transform spawnPoint, out Vector3 position)
	{
		Vector2 offset = Random.insideUnitCircle * spawnPoint.localScale.z;
		position = spawnPoint.position + new Vector3(offset.x, 0, offset.y);

		RaycastHit hit;
		if(!Physics.Raycast(position, -Vector3.up, out hit))
		{
			return false;
		}
		position = hit.point;
		return true;
	}
}
