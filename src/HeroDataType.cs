/// <summary>
/// What changed on a hero, handed to HeroManager's HeroChangeNotify listeners.
/// </summary>
public enum HeroDataType
{
    new_join,
    exp,
    lv_hero,
    lv_skill,
    skillPoint,
    quality,
    equip,
    citta_compose,
    citta_upLevel,
    citta_upGrade,
}
