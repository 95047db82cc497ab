/// <summary>
/// The server asks the player for an activation code.
/// </summary>
public delegate void AcquireActiveCode();
