/// <summary>
/// The crowd sounds, in the order of CrowdSFXManager.strSounds.
/// </summary>
public enum CrowdSoundEffect
{
	intro,
	ingame,
	atom_chants,
}
