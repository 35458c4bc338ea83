/*
 * These tests build a ZombieSpinalCord, sometimes with a ZombieBrain, from a ZombieAudioPlay that
 * has a single sound. They feed in brain outputs and input flags, call UpdateReaction, and then
 * check the output that was chosen. React bundles the usual order of calls: set the brain output,
 * update, then read the result. A few tests also check whether UpdateReaction reports a change,
 * and which clip was played.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The zombie's animation chooser, its goal chooser and the sounds they ask for.
/// </summary>
public class ZombieRulesTests
{
	/// <summary>
	/// Host.Reset runs first so objects left by earlier tests are gone; the single spinal-cord
	/// sound is tied to the soundOn output.
	/// </summary>
	static ZombieAudioPlay NewAudio(ZombieSpinalCord.EOutput soundOn)
	{
		Host.Reset();
		new GameObject("Audio").AddComponent<AudioSources>();
		ZombieAudioPlay audio = new GameObject("Zombie").AddComponent<ZombieAudioPlay>();
		ZombieAudioPlay.SpinalCordAudio sound = new ZombieAudioPlay.SpinalCordAudio();
		sound.onEvent = soundOn;
		// The clip is one second long (44100 samples, 1 channel, 44100 Hz); its name "groan" is
		// what the sound test looks for.
		sound.clips = new AudioClip[] { AudioClip.Create("groan", 44100, 1, 44100, false, false) };
		audio.spinalCordEventsAudio = new ZombieAudioPlay.SpinalCordAudio[] { sound };
		// An empty brain-sound list means only spinal-cord outputs can make a sound.
		audio.brainEventsAudio = new ZombieAudioPlay.BrainAudio[0];
		return audio;
	}

	static ZombieSpinalCord.EOutput React(ZombieSpinalCord cord, ZombieBrain.EOutput brain)
	{
		cord.InputBrainOutputChange(brain);
		cord.UpdateReaction();
		return cord.Output();
	}

	[Fact]
	public void SpinalCordPlaysTheBrainsGoalOnFoot()
	{
		ZombieSpinalCord cord = new ZombieSpinalCord(NewAudio(ZombieSpinalCord.EOutput.ATTACK));

		Assert.Equal(ZombieSpinalCord.EOutput.IDLE, React(cord, ZombieBrain.EOutput.IDLER));
		Assert.Equal(ZombieSpinalCord.EOutput.MOVE, React(cord, ZombieBrain.EOutput.WANDER));
		Assert.Equal(ZombieSpinalCord.EOutput.MOVE, React(cord, ZombieBrain.EOutput.RELOCATION_TO_PLAYER));
		Assert.Equal(ZombieSpinalCord.EOutput.ATTACK, React(cord, ZombieBrain.EOutput.ATTAKER));
		Assert.Equal(ZombieSpinalCord.EOutput.EAT_START, React(cord, ZombieBrain.EOutput.EATER));
		// EAT_START repeats until EAT_STARTED is set; then EAT follows, and changing to WANDER
		// while eating gives EAT_STOP before walking.
		cord.InputChange(ZombieSpinalCord.EInput.EAT_STARTED, true);
		Assert.Equal(ZombieSpinalCord.EOutput.EAT, React(cord, ZombieBrain.EOutput.EATER));
		Assert.Equal(ZombieSpinalCord.EOutput.EAT_STOP, React(cord, ZombieBrain.EOutput.WANDER));
		cord.InputChange(ZombieSpinalCord.EInput.EAT_STARTED, false);
		// With eating cleared, ROTATE takes the place of MOVE for WANDER.
		cord.InputChange(ZombieSpinalCord.EInput.ROTATE, true);
		Assert.Equal(ZombieSpinalCord.EOutput.ROTATE, React(cord, ZombieBrain.EOutput.WANDER));
		// DEADER gives DEATH even while ROTATE is still set.
		Assert.Equal(ZombieSpinalCord.EOutput.DEATH, React(cord, ZombieBrain.EOutput.DEADER));
	}

	[Fact]
	public void SpinalCordPlaysTheHitThenTheFallThenCrawls()
	{
		ZombieSpinalCord cord = new ZombieSpinalCord(NewAudio(ZombieSpinalCord.EOutput.ATTACK));
		// With HIT and FALL both set, HIT_REACTION comes first, and FALL only once HIT is cleared.
		cord.InputChange(ZombieSpinalCord.EInput.HIT, true);
		cord.InputChange(ZombieSpinalCord.EInput.FALL, true);
		Assert.Equal(ZombieSpinalCord.EOutput.HIT_REACTION, React(cord, ZombieBrain.EOutput.WANDER));
		cord.InputChange(ZombieSpinalCord.EInput.HIT, false);
		Assert.Equal(ZombieSpinalCord.EOutput.FALL, React(cord, ZombieBrain.EOutput.WANDER));

		// Once CRAWL is set, each brain output maps to its crawl variant: WANDER to CRAWL_MOVE,
		// IDLER to CRAWL, ATTAKER to CRAWL_ATTACK.
		cord.InputChange(ZombieSpinalCord.EInput.CRAWL, true);
		Assert.Equal(ZombieSpinalCord.EOutput.CRAWL_MOVE, React(cord, ZombieBrain.EOutput.WANDER));
		Assert.Equal(ZombieSpinalCord.EOutput.CRAWL, React(cord, ZombieBrain.EOutput.IDLER));
		Assert.Equal(ZombieSpinalCord.EOutput.CRAWL_ATTACK, React(cord, ZombieBrain.EOutput.ATTAKER));
		cord.InputChange(ZombieSpinalCord.EInput.ROTATE, true);
		Assert.Equal(ZombieSpinalCord.EOutput.CRAWL_ROTATE, React(cord, ZombieBrain.EOutput.WANDER));
		cord.InputChange(ZombieSpinalCord.EInput.HIT, true);
		Assert.Equal(ZombieSpinalCord.EOutput.CRAWL_BEING, React(cord, ZombieBrain.EOutput.WANDER));
		// Nothing clears a crawler's HIT: the spinal cord answers it once and crawls on.
		Assert.True(cord.UpdateReaction());
		// ROTATE is still set, so the crawl picks up again as CRAWL_ROTATE.
		Assert.Equal(ZombieSpinalCord.EOutput.CRAWL_ROTATE, cord.Output());
		Assert.False(cord.GetInput(ZombieSpinalCord.EInput.HIT));
	}

	[Fact]
	public void BrainResetTellsTheSpinalCordAfterDeath()
	{
		ZombieAudioPlay audio = NewAudio(ZombieSpinalCord.EOutput.ATTACK);
		ZombieSpinalCord cord = new ZombieSpinalCord(audio);
		// The brain is wired to the cord: the brain's UpdateReaction passes DEATH on, and the
		// cord's next UpdateReaction shows it.
		ZombieBrain brain = new ZombieBrain(cord, audio);
		brain.InputChange(ZombieBrain.EInput.DEATH, true);
		brain.UpdateReaction();
		cord.UpdateReaction();
		Assert.Equal(ZombieSpinalCord.EOutput.DEATH, cord.Output());
		// Resetting only the brain is enough to clear the cord's DEATH on its next update.
		brain.Reset();
		cord.UpdateReaction();
		Assert.NotEqual(ZombieSpinalCord.EOutput.DEATH, cord.Output());
	}

	[Fact]
	public void SpinalCordReportsOnlyAChangeAndSoundsIt()
	{
		ZombieSpinalCord cord = new ZombieSpinalCord(NewAudio(ZombieSpinalCord.EOutput.ATTACK));
		// The first update settles the starting state, so a second one with nothing changed
		// returns false.
		cord.UpdateReaction();
		Assert.False(cord.UpdateReaction());

		cord.InputBrainOutputChange(ZombieBrain.EOutput.ATTAKER);
		// ATTAKER becomes ATTACK, which matches the sound's onEvent, so the clip is played.
		Assert.True(cord.UpdateReaction());
		Assert.Equal("groan", GameObject.Find("AudioSource").audio.clip.name);

		// Giving the same brain output again changes nothing, so UpdateReaction returns false.
		cord.InputBrainOutputChange(ZombieBrain.EOutput.ATTAKER);
		Assert.False(cord.UpdateReaction());
	}
}
