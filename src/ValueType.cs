/// <summary>
/// The kind of value a constant entry of the task data gives (ConstVisitor): int, float or text.
/// </summary>
public enum ValueType
{
    int_value,
    float_value,
    str_value,
}
