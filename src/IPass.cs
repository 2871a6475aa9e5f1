/// <summary>
/// Lets a value through in the form it may take, e.g. a typed text with its forbidden
/// characters replaced.
/// </summary>
public interface IPass<T>
{
    T PassTarget(T target);
}
