/// <summary>
/// Artifact value that an activity rule reads; also what changed in an artifact, as the artifact
/// manager's events (CallbackToolkit.ReasonId) tell it to the artifact window.
/// </summary>
public enum ArtifactDT
{
	lv = CallbackToolkit.ReasonId.LVUP,
	quality = CallbackToolkit.ReasonId.UPGRADE,
	new_artifact = CallbackToolkit.ReasonId.LOCK,
}
