/// <summary>
/// Kinds of goods the bag filters by: technique (skill) fragments and equipment fragments, as the
/// item types of GameDefines.ItemType.
/// </summary>
public enum GOODS_TYPE
{
	GT_EQUIP_DEBRIS = GameDefines.ItemType.equip_fragment,
	GT_SKILL_DEBRIS = GameDefines.ItemType.citta_fragment,
}
