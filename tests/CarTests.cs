/*
 * Checks that hits take health down from 1 (0.25 leaves 0.75), that health stops at 0 and that the
 * statistics count one death.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The player's car: damage down to death.
/// </summary>
public class CarTests
{
	[Fact]
	public void DamageRunsHealthDownToDeathCountedOnce()
	{
		Host.Reset();
		Statistics.CreateStatistics();
		CarSS car = new GameObject("Player").AddComponent<CarSS>();

		car.OnHit(0.25f);
		Assert.Equal(0.75f, car.GetHealth());
		Assert.False(car.IsDead);

		// After health reaches 0, a further hit leaves health at 0 and does not add a second
		// death.
		car.OnHit(2);
		car.OnHit(1);
		Assert.Equal(0, car.GetHealth());
		Assert.True(car.IsDead);
		Assert.Equal(1, Statistics.GetStatistics().deaths);
	}
}
