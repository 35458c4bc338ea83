using UnityEngine;

/// <summary>
/// The zombie's animation chooser. Its inputs are flags and the brain's output; the output is
/// recomputed only in UpdateReaction after one of them changes.
/// </summary>
public class ZombieSpinalCord
{
	public enum EInput
	{
		HIT = 0,
		FALL,
		CRAWL,
		ROTATE,
		EAT_STARTED,

		LENGTH_ENUM
	};

	public enum EOutput
	{
		IDLE = 0,
		MOVE,
		ROTATE,
		ATTACK,
		HIT_REACTION,
		EAT_START,
		EAT,
		EAT_STOP,
		FALL,
		DEATH,
		CRAWL,
		CRAWL_MOVE,
		CRAWL_ROTATE,
		CRAWL_ATTACK,
		CRAWL_BEING
	};

	EOutput output;
	ZombieBrain.EOutput brainOutput;

	bool[] inputs = new bool[(int)EInput.LENGTH_ENUM];
	bool needUpdate = true;

	ZombieAudioPlay audioPlay;

	public ZombieSpinalCord(ZombieAudioPlay audioPlay_)
	{
		audioPlay = audioPlay_;
		Reset();
	}

	public void Reset()
	{
		for(int i = 0; i < inputs.Length; i += 1)
		{
			inputs[i] = false;
		}

		brainOutput = ZombieBrain.EOutput.IDLER;
		output = EOutput.IDLE;
		needUpdate = true;
	}

	public void InputChange(EInput input, bool state)
	{
		inputs[(int)input] = state;
		needUpdate = true;
	}

	public void InputBrainOutputChange(ZombieBrain.EOutput brainOutput_)
	{
		brainOutput = brainOutput_;
		needUpdate = true;
	}

	public bool GetInput(EInput input)
	{
		return inputs[(int)input];
	}

	public EOutput Output()
	{
		return output;
	}

	/// <summary>
	/// Re-evaluates after a change; the audio hears a new output. Returns whether the output changed.
	/// </summary>
	public bool UpdateReaction()
	{
		if(!needUpdate)
			return false;

		needUpdate = false;
		EOutput prevOutput = output;
		output = Reaction();

		if(output == prevOutput)
			return false;

		audioPlay.OnEventSpinalCord(output);
		return true;
	}

	/// <summary>
	/// Death first, then a hit, a fall and the brain's goal; a crawling zombie has crawl outputs only.
	/// </summary>
	EOutput Reaction()
	{
		if(brainOutput == ZombieBrain.EOutput.DEADER)
			return EOutput.DEATH;

		bool moving = brainOutput == ZombieBrain.EOutput.WANDER ||
			brainOutput == ZombieBrain.EOutput.RELOCATION_TO_EAT ||
			brainOutput == ZombieBrain.EOutput.RELOCATION_TO_PLAYER ||
			brainOutput == ZombieBrain.EOutput.RELOCATION_FROM_COLLISION;

		if(inputs[(int)EInput.CRAWL])
		{
			// Zombie clears HIT only after the standing hit clip, so a crawler answers a hit once.
			if(inputs[(int)EInput.HIT])
			{
				inputs[(int)EInput.HIT] = false;
				needUpdate = true;
				return EOutput.CRAWL_BEING;
			}
			if(brainOutput == ZombieBrain.EOutput.ATTAKER)
				return EOutput.CRAWL_ATTACK;
			if(inputs[(int)EInput.ROTATE])
				return EOutput.CRAWL_ROTATE;
			if(moving)
				return EOutput.CRAWL_MOVE;
			return EOutput.CRAWL;
		}

		// The zombie clears HIT only after the hit clip, so a hit that also fells it plays before the fall.
		if(inputs[(int)EInput.HIT])
			return EOutput.HIT_REACTION;

		if(inputs[(int)EInput.FALL])
			return EOutput.FALL;

		if(brainOutput == ZombieBrain.EOutput.ATTAKER)
			return EOutput.ATTACK;

		if(brainOutput == ZombieBrain.EOutput.EATER)
			return inputs[(int)EInput.EAT_STARTED] ? EOutput.EAT : EOutput.EAT_START;

		// Leaving the meat while still eating plays the stop clip; the zombie clears EAT_STARTED after it.
		if(inputs[(int)EInput.EAT_STARTED])
			return EOutput.EAT_STOP;

		if(inputs[(int)EInput.ROTATE])
			return EOutput.ROTATE;

		if(moving)
			return EOutput.MOVE;

		return EOutput.IDLE;
	}
}
