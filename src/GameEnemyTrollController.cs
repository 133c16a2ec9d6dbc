using UnityEngine;

public class GameEnemyTrollController : MonoBehaviour
{

	/// <summary>
	/// Distance moved down per second of game time; never below 1.2.
	/// </summary>
	private float currentWalkingPitch;
	private float currentWalkingPitchAccelerationInterval;
	private bool alive;
	
	// Public Getter: is enemy troll alive
	public bool isAlive {
		get {
			return alive;
		}
	}

	// Public Method: enemy troll die
	public void die() {
		// This guard makes dying happen once, so the smash sound and the Die trigger never repeat.
		if (alive) {
			// Clears a pending Walk trigger so it cannot fire after Die.
			GetComponent<Animator>().ResetTrigger("Walk");
			GetComponent<Animator>().SetTrigger("Die");
			// Stops the downward movement, so a dead troll stays where it fell.
			CancelInvoke("applyWalkingPitchInvokeCallback");
			playSoundEffect("troll_smash");
			alive = false;
		}
	}

	// Public method: enemy troll walk 
	public void walk() {
		if (!alive) {
			GetComponent<Animator>().ResetTrigger("Die");
			GetComponent<Animator>().SetTrigger("Walk");
			InvokeRepeating("applyWalkingPitchInvokeCallback", GameplayConstants.enemyTrollWalkingPitchApplyingInterval, GameplayConstants.enemyTrollWalkingPitchApplyingInterval);
		}
	}

	// Public Method: troll not killed mark passed function
	public void markPassed() {
		playSoundEffect("troll_pass");
	}
	
	// Systematic method: start
	void Start() {
		// Preset current walking pitch
		currentWalkingPitch = GameplayConstants.enemyTrollWalkingStartPitch;
		
		// Preset alive
		alive = true;

		// Init and invoke callback for accelerating walking pitch
		InvokeRepeating("accelerateWalkingPitchInvokeCallback", GameplayConstants.enemyTrollWalkingPitchAccelerationStepInterval, GameplayConstants.enemyTrollWalkingPitchAccelerationStepInterval);

		// Init and invoke callback for applying walking pitch
		InvokeRepeating("applyWalkingPitchInvokeCallback", GameplayConstants.enemyTrollWalkingPitchApplyingInterval, GameplayConstants.enemyTrollWalkingPitchApplyingInterval);

		
	}

	// InvokeRepeating callback: accelerate walking pitch
	private void accelerateWalkingPitchInvokeCallback() {
		// Walking pitch is accelerated step by step as the walking time increases
		accelerateWalkingPitch();

		// If the walking pitch reached its limit, invoking callback needs to be canceled
		verifyWalkingPitchAccelerationInvokingNecessity();
	}

	// InvokeRepeating callback: apply walking pitch
	private void applyWalkingPitchInvokeCallback() {
		applyWalkingPitch();
	}

	// Apply walking pitch
	private void applyWalkingPitch() {
		Transform transform = GetComponent<Transform>();
		Vector3 position = transform.localPosition;
		// Example: a pitch of 1.2 moves 0.036 units per call, one call each 0.03 s.
		position.y -= currentWalkingPitch * GameplayConstants.enemyTrollWalkingPitchApplyingInterval;
		transform.localPosition = position;
	}

	// Accelerate walking pitch
	private void accelerateWalkingPitch() {
		currentWalkingPitch += GameplayConstants.enemyTrollWalkingPitchAccelerationStep;
		if (currentWalkingPitch < GameplayConstants.enemyTrollWalkingEndPitch) {
			currentWalkingPitch = GameplayConstants.enemyTrollWalkingEndPitch;
		}
	}

	// Verify whether or not accelerateWalkingPitchInvokeCallback should be canceled
	private void verifyWalkingPitchAccelerationInvokingNecessity() {
		// Exact float equality holds because the clamp assigns this same constant.
		if (currentWalkingPitch == GameplayConstants.enemyTrollWalkingEndPitch) {
			CancelInvoke("accelerateWalkingPitchInvokeCallback");
		}
	}

	// Play sound effect
	private void playSoundEffect(string name) {
		AudioSource[] audioSources = GetComponents<AudioSource>();
		for (int i = 0; i < audioSources.Length; i++) {
			AudioSource audioSource = audioSources[i];
			// The first source whose clip name matches plays; with no match nothing plays.
			if (audioSource.clip.name == name) {
				audioSource.Play();
				break;
			}
		}
	}


}
