using UnityEngine;

/// <summary>
/// The zombie's goal chooser. Inputs are flags, and the output is recomputed only in UpdateReaction
/// after an input changes.
/// </summary>
public class ZombieBrain
{
	public enum EInput
	{
		VISIBLE_PLAYER = 0,
		VISIBLE_EAT,
		NEAR_PLAYER,
		NEAR_EAT,
		FREE_EAT,

		CRAWL,
		DEATH,
		COLLISION,
		
		LENGTH_ENUM
	};

	public enum EOutput
	{
		IDLER = 0, 
		WANDER, 
		RELOCATION_TO_EAT, 
		RELOCATION_TO_PLAYER,
		RELOCATION_FROM_COLLISION,
		EATER, 
		ATTAKER,
		DEADER
	};

	bool ignoreEat;
	bool ignorePlayer;

	EOutput output;

	bool[] inputs = new bool[(int)EInput.LENGTH_ENUM];
	bool needUpdate = true;

	ZombieSpinalCord spinalCord;
	ZombieAudioPlay audioPlay;

	/// <summary>
	/// Initializes a new instance of the <see cref="ZombieBrain"/> class.
	/// </summary>
	/// <param name="spinalCord_">The spinal cord_.</param>
	public ZombieBrain(ZombieSpinalCord spinalCord_, ZombieAudioPlay audioPlay_)
	{
		audioPlay = audioPlay_;
		spinalCord = spinalCord_;
		Reset();
	}

	/// <summary>
	/// Resets this instance.
	/// </summary>
	public void Reset()
	{
		for(int i = 0; i < inputs.Length; i += 1)
		{
			inputs[i] = false;
		}

		output = EOutput.IDLER;
		
		// zero update 
		needUpdate = true;
		UpdateReaction();

		// These are drawn after the zero update, so that first reaction used the previous draw.
		// Each has a one in four chance.
		ignoreEat = Random.Range(0, 4) < 1;
		ignorePlayer = Random.Range(0, 4) < 1;
	}

	/// <summary>
	/// Inputs the change.
	/// </summary>
	/// <param name="input">The input.</param>
	/// <param name="state">if set to <c>true</c> [state].</param>
	public void InputChange(EInput input, bool state)
	{
		inputs[(int)input] = state;
		needUpdate = true;
	}

	/// <summary>
	/// Updates the reaction.
	/// </summary>
	public void UpdateReaction()
	{
		// The spinal cord and audio are told on every re-evaluation, even when the output did not
		// change.
		if(needUpdate)
		{
			needUpdate = false;
			Reaction();

			spinalCord.InputBrainOutputChange(output);

			audioPlay.OnEventBrain(output);
		}
	}

	/// <summary>
	/// Gets the input.
	/// </summary>
	/// <param name="input">The input.</param>
	/// <returns></returns>
	public bool GetInput(EInput input)
	{
		return inputs[(int)input];
	}

	/// <summary>
	/// Outputs this instance.
	/// </summary>
	/// <returns></returns>
	public EOutput Output()
	{
		return output;
	}

	/// <summary>
	/// Areactions this instance.
	/// </summary>
	void Reaction()
	{
		 // Priority order is death, attack, eating at the meat, collision, going to the meat,
		 // going to the player, then random.
		 EOutput prevOutput = output;

		// connects state of brain
		if(inputs[(int)EInput.DEATH])
		{
			output = EOutput.DEADER;
			return;
		}

		if(inputs[(int)EInput.VISIBLE_PLAYER] && inputs[(int)EInput.NEAR_PLAYER])
		{
			output = EOutput.ATTAKER;
			return;
		}

		if(inputs[(int)EInput.VISIBLE_EAT] && inputs[(int)EInput.NEAR_EAT])
		{
			// A zombie already eating keeps eating even after FREE_EAT clears.
			if((inputs[(int)EInput.FREE_EAT] || prevOutput == EOutput.EATER) && !inputs[(int)EInput.CRAWL])
			{
				output = EOutput.EATER;
				return;
			}
		}

		if(inputs[(int)EInput.COLLISION])
		{
			output = EOutput.RELOCATION_FROM_COLLISION;
			return;
		}

		if(inputs[(int)EInput.VISIBLE_EAT] && inputs[(int)EInput.FREE_EAT] && !inputs[(int)EInput.CRAWL] && !ignoreEat)
		{
			output = EOutput.RELOCATION_TO_EAT;
			return;
		}

		if(inputs[(int)EInput.VISIBLE_PLAYER] && !ignorePlayer)
		{
			output = EOutput.RELOCATION_TO_PLAYER;
			return;
		}

		
		// Wander or idle is a 50/50 draw, redrawn only when some input changes.
		if(Random.Range(0, 2) == 0)
		{
			output = EOutput.WANDER;
		}
		else
		{
			output = EOutput.IDLER;
		}
	}
};
