/*
 * Copies damping to the ParticleAnimator when it starts, then destroys the spark after timeLive
 * seconds.
 */
using UnityEngine;
using System.Collections;

/**
 * Устанавливает параметры искр-паартиклей (затухание и время жизни)
 */
public class SparksValues : MonoBehaviour {
		
	public float timeLive = 0.01f;
	public float damping = 1.0f;

	void  Start (){

	ParticleAnimator pa = (ParticleAnimator) GetComponent("ParticleAnimator");

			pa.damping = damping;

		// Started by string name, so it must match the TimeLive method name.
		StartCoroutine("TimeLive");

	}

IEnumerator TimeLive ()
	{
		yield return new WaitForSeconds ( timeLive  );
		Destroy( gameObject );
}
}
