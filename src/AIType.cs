/// <summary>
/// Enemy behaviour modes; StateChanging sets Firing or WalkingFiring for each loaded level.
/// </summary>
public enum AIType
{
	StationaryIdle = 0,
	StationaryTalking = 1,
	Walking = 2,
	Firing = 3,
	WalkingFiring = 4
}
