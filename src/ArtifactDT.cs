/// <summary>
/// Artifact value that an activity rule reads.
/// </summary>
public enum ArtifactDT
{
	lv,
	quality,
	new_artifact,
}
