/*
 * Checks level "Scene1" started through Play: the race point chain and its arrow, the car reset,
 * the homing missile, impact sparks, the random material chosen on load, the built tetrahedron and
 * its normal gizmos, and the DT.msg dump on a bare Host. Tests move objects by setting positions,
 * advance frames and read back transforms, colors, counters, named clones or Host's log and gizmo
 * lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rest of "Scene1": the race, the reset of the car, the homing missile, sparks, the random
/// material, the tetrahedron and its normals as gizmos; and the debug dump.
/// </summary>
public class LevelTests
{
	static void Drive(float x, float y, float z)
	{
		GameObject.Find("Player").transform.position = new Vector3(x, y, z);
		Host.Frames(2);
	}

	[Fact]
	public void RaceChainsItsPointsPaysEachAndCountsALap()
	{
		Play.Scene1();
		Transform arrow = GameObject.Find("Arrow").transform;
		Drive(0, 0.5f, -30);
		// From the start at (0, -30) the arrow faces the next point at (30, -30), straight along
		// +x, a yaw of 90.
		Assert.Equal(90, arrow.eulerAngles.y, 3);
		Assert.Equal(Color.red, GameObject.Find("Race Start").renderer.material.color);
		Assert.Equal(Color.green, GameObject.Find("Race Point 2").renderer.material.color);
		// A passed point pays nothing until the chain comes round again.
		Drive(0, 0.5f, 0);
		Drive(0, 0.5f, -30);
		Drive(30, 0.5f, -30);
		Assert.Equal(180, arrow.eulerAngles.y, 3);
		Drive(30, 0.5f, -60);
		// From (30, -60) back to the start the direction is (-30, +30), a yaw of -45, read as 315.
		Assert.Equal(315, arrow.eulerAngles.y, 3);
		Assert.Equal(0, StatLapLbl.CCount);
		Drive(0, 0.5f, -30);
		Assert.Equal(1, StatLapLbl.CCount);
		// Four payouts of 300: the start, the two points, and the start again closing the lap; the
		// earlier return to the start paid nothing.
		Assert.Equal(1200, StatMoneyLbl.StatCount);
		// Four 5 s bonuses over the two minutes the timer starts with, the bonus the 02:03 case in
		// HudTests implies.
		Assert.Equal(140, TimerLbl.Timer);
	}

	[Fact]
	public void ResetPutsTheCarOnTheNearestPointOncePerPressAndOnlyFromTheGround()
	{
		Play.Scene1();
		Transform car = GameObject.Find("Player").transform;
		car.position = new Vector3(-50, 0.5f, -45);
		Host.SetButton("reset", true);
		Host.Frames(2);
		Assert.Equal(new Vector3(-60, 0.5f, -60), car.position);

		Drive(3, 0.5f, 3);
		// The button is still held from the first press, so no second reset happens.
		Assert.Equal(new Vector3(3, 0.5f, 3), car.position);
		Host.SetButton("reset", false);
		Host.Frames(2);
		Host.SetButton("reset", true);
		Host.Frames(2);
		Assert.Equal(new Vector3(0, 0.5f, 15), car.position);

		Host.SetButton("reset", false);
		Drive(3, 5, 3);
		Host.SetButton("reset", true);
		Host.Frames(2);
		// At height 5 the car is off the ground, and the press leaves it where it is.
		Assert.Equal(new Vector3(3, 5, 3), car.position);
	}

	static List<GameObject> Named(string name)
	{
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in Host.SceneObjects())
		{
			if (go.name == name)
			{
				found.Add(go);
			}
		}
		return found;
	}

	[Fact]
	public void MissileTurnsToTheCarAndExplodesOnArrivalOrTimeout()
	{
		Play.Scene1();
		GameObject missile = GameObject.Find("Homing Missile");
		Transform car = GameObject.Find("Player").transform;
		HomingMissile stray = ((GameObject)Object.Instantiate(missile, new Vector3(200, 5, 200), missile.transform.rotation)).GetComponent<HomingMissile>();
		// It explodes after 0.5 s far from the car, so the next 30 frames, 0.6 s, see it gone by
		// timeout.
		stray.explosionTime = 0.5f;
		Host.Frames(30);
		Assert.True(Vector3.Angle(missile.transform.forward, car.position - missile.transform.position) < 1);
		// A destroyed Unity object compares as false, so this asserts the stray missile no longer
		// exists.
		Assert.False(stray);
		Assert.True(Vector3.Distance(Named("Explosion(Clone)")[0].transform.position, car.position) > 100);

		float health = car.GetComponent<CarSS>().GetHealth();
		Host.Frames(200);
		Assert.False(missile);
		Assert.Equal(2, Named("Explosion(Clone)").Count);
		Assert.True(Vector3.Distance(Named("Explosion(Clone)")[1].transform.position, car.position) < 1);
		// The hit costs 0.03 health, the same drop HudTests sees early in the level.
		Assert.Equal(health - 0.03f, car.GetComponent<CarSS>().GetHealth(), 5);
	}

	[Fact]
	public void HardImpactOnTheChassisMakesShortLivedSparks()
	{
		Play.Scene1();
		GameObject barrel = GameObject.Find("Barrel");
		barrel.rigidbody.velocity = new Vector3(0, 0, 1);
		barrel.transform.position = new Vector3(0, 0.9f, -2.5f);
		Host.Frames(2);
		Assert.Empty(Named("Sparks(Clone)"));

		barrel.transform.position = new Vector3(200, 0.9f, 200);
		// A frame away from the car ends the first contact before the harder one at 5 units a
		// second.
		Host.Frame();
		barrel.rigidbody.velocity = new Vector3(0, 0, 5);
		barrel.transform.position = new Vector3(0, 0.9f, -2.5f);
		Host.Frames(2);
		GameObject sparks = Named("Sparks(Clone)")[0];
		// At the contact, the chassis's rear face.
		Assert.True(Vector3.Distance(new Vector3(0, 0.75f, -2), sparks.transform.position) < 0.1f);
		Assert.Equal(5, sparks.GetComponent<ParticleAnimator>().damping);
		Host.Frames(3);
		Assert.False(sparks);
	}

	[Fact]
	public void SceneLoadPicksOneOfTheAlternateMaterials()
	{
		Play.Scene1();
		Assert.Contains(GameObject.Find("Random Box").renderer.sharedMaterial.name, new string[] { "Red box", "Green box", "Blue box" });
	}

	[Fact]
	public void SceneLoadBuildsATetrahedronFacingOutwards()
	{
		Play.Scene1();
		Mesh mesh = GameObject.Find("Tetraedr").GetComponent<MeshFilter>().sharedMesh;
		Vector3[] vertices = mesh.vertices;
		int[] triangles = mesh.triangles;
		Assert.Equal(4, vertices.Length);
		Assert.Equal(12, triangles.Length);
		Vector3 centre = (vertices[0] + vertices[1] + vertices[2] + vertices[3]) / 4;
		for (int i = 0; i < 12; i += 3)
		{
			Vector3 a = vertices[triangles[i]];
			Vector3 b = vertices[triangles[i + 1]];
			Vector3 c = vertices[triangles[i + 2]];
			// The winding's cross product must point from the mesh centre towards the face, so
			// each triangle faces outward.
			Assert.True(Vector3.Dot(Vector3.Cross(b - a, c - a), (a + b + c) / 3 - centre) > 0);
		}
		for (int i = 0; i < 4; i++)
		{
			Assert.True(Vector3.Dot(mesh.normals[i], vertices[i] - centre) > 0);
			for (int j = i + 1; j < 4; j++)
			{
				// All six edges have length 1: a regular tetrahedron.
				Assert.Equal(1f, Vector3.Distance(vertices[i], vertices[j]), 4);
			}
		}
	}

	[Fact]
	public void NormalsAreDrawnFromEachCornerOfEachTriangle()
	{
		Play.Scene1();
		Transform tetraedr = GameObject.Find("Tetraedr").transform;
		Mesh mesh = tetraedr.GetComponent<MeshFilter>().sharedMesh;
		// The mesh has no tangents: normals only, red.
		Assert.Equal(12, Host.GizmoLines.Count);
		for (int i = 0; i < 12; i++)
		{
			int vertex = mesh.triangles[i];
			GizmoLine line = Host.GizmoLines[i];
			// Vector3's == allows a tiny difference, so rounding in TransformPoint does not fail
			// the check.
			Assert.True(tetraedr.TransformPoint(mesh.vertices[vertex]) == line.from);
			Assert.True(mesh.normals[vertex] == line.to - line.from);
			Assert.Equal(Color.red, line.color);
		}
	}

	[Fact]
	public void DumpListsCollectionsItemByItem()
	{
		Host.Reset();
		Host.DefineTags("Player");
		GameObject car = new GameObject("Car");
		car.tag = "Player";
		List<object> items = new List<object>();
		items.Add(new string[] { "ab" });
		items.Add(car);
		items.Add(null);
		// As the expected text shows, each nesting level adds two spaces, a tagged GameObject
		// starts with its tag between asterisks and a null item prints as (null).
		DT.msg("items", items);
		Assert.Equal("[System.Collections.Generic.List`1[System.Object]] items=>System.Collections.Generic.List`1[System.Object]< Count=3 \n" +
			"  [System.String[]] =>System.String[]<  Length=1\n" +
			"    [System.String] =>ab<\n" +
			"*Player* =>Car (UnityEngine.GameObject)<\n" +
			"   (null)\n", Host.Log[0]);
	}
}
