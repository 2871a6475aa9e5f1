/// <summary>
/// Decides whether a target is kept: FilterTarget returns true to keep it, false to filter it out.
/// </summary>
public interface IFilter<T>
{
    bool FilterTarget(T target);
}
