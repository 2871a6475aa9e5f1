/// <summary>
/// Which tables are kept per region: TableManager.ReleaseDataPool drops the cached tables named
/// in nameParameter (class names separated by commas) so that they are read again.
/// </summary>
public class TableAssetBoxMap
{
    public string nameParameter;
}
