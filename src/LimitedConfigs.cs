/// <summary>
/// ConstDefinition rows the hero list reads: op_hero_units is the list of hero ids it offers (the
/// text column), or, when that is not a list, how many (the int column).
/// </summary>
public enum LimitedConfigs
{
	op_hero_units = 176,
}
