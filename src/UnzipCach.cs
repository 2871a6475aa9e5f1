/// <summary>
/// Unpacking of the resource archive that ships inside the app (done by the platform); its
/// progress is reported through OnUnzipProgress (progress 0..1, error code 0 when fine).
/// </summary>
public class UnzipCach
{
    public delegate void OnUnzipProgress(float progress, int errorCode);
}
