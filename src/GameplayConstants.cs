/// <summary>
/// Tuning values for the game scene. The spawn interval starts at 0.45 s and is multiplied by
/// 0.9945 once per second until it floors at 0.2 s, which takes about 147 steps. Growl spacing
/// counts spawned trolls, not seconds, and picks among 5 sounds.
/// </summary>
public static class GameplayConstants
{
	public const float enemyTrollCreationStartInterval = 0.45f;
	public const float enemyTrollCreationEndInterval = 0.2f;
	public const float enemyTrollCreationAccelerationStepInterval = 1;
	public const float enemyTrollCreationAccelerationStepMultiplier = 0.9945f;

	public const float enemyTrollWalkingStartPitch = 1.2f;
	public const float enemyTrollWalkingEndPitch = 1.2f;
	public const float enemyTrollWalkingPitchApplyingInterval = 0.03f;
	public const float enemyTrollWalkingPitchAccelerationStepInterval = 0.05f;
	public const float enemyTrollWalkingPitchAccelerationStep = -0.02f;
	
	public const float enemyTrollDestroyingDelay = 1.0f;

	public const int enemyTrollGrowlSoundsNumber = 5;
	public const int enemyTrollGrowlSoundMinInterval = 2;
	public const int enemyTrollGrowlSoundMaxExtraInterval = 4;
}
