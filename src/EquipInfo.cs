/*
 * Fills one equipment slot widget from a bag item. It always sets the item icon and quality frame,
 * then shows up to three cost entries, each an icon with an owned/required label. SetEquipInfo
 * first hides all three cost entries and stops there if the player lacks the DIAMOND function.
 * Otherwise it takes one of two sources: the level-up row for the item's level, shown in entry 0,
 * or the composition materials of the item's first cross item, shown in entries 0 to 2. Each label
 * passes both counts twice, once to Formatter.ConsumeFormat to pick the format and once to fill
 * it.
 */
using UnityEngine;
using System;
using ElviTix;
using ElviTix.CsvData;
using ElviTix.TableUtility;

public class EquipInfo : AutoBindMono
{
    public UISprite ItemIconSprite;
    public UISprite ItemQualitySprite;
    public UISprite Icon0;
    public UILabel Label0;
    public UISprite Icon1;
    public UILabel Label1;
    public UISprite Icon2;
    public UILabel Label2;

    //可能有宝石数据也是equip的一种
    //在这一页积极显示该装备信息
    public void SetEquipInfo(BagData.Item data)
    {
        // Every call starts by hiding all cost entries, so a reused slot keeps none from its
        // previous item, and the early returns below leave them hidden.
        Icon0.gameObject.SetActive(false);
        Icon1.gameObject.SetActive(false);
        Icon2.gameObject.SetActive(false);
        GHelper.setSprite(ItemIconSprite, data.m_ItemData.iconAtlas);

        
        GHelper.setSprite(ItemQualitySprite, Formatter.ReflectItemBaseBoxSpr(data.m_ItemData));

        if (PlayerManager.GetInstance().HasAnyFunc(PlayerManager.FUNC_TYPE.DIAMOND) == false)
        {
            return;
        }

        //N Range
        if ( data.m_EquipAttri.nLevel != data.m_EquipAttri.lvlUpData.nLevel)
        {
            EquipmentLevelUp m_EquipLvUpData = TableManager.GetInstance().GetData<ElviTix.TableUtility.EquipmentLevelUp>(data.m_EquipAttri.nLevel);
            ItemBase sItemBase = TableManager.GetInstance().GetData<ElviTix.TableUtility.ItemBase>(m_EquipLvUpData.m_SubItemId);
            Icon0.gameObject.SetActive(true);
            GHelper.setSprite(Icon0, sItemBase.iconAtlas);
            Label0.text = string.Format(Formatter.ConsumeFormat(BagData.instance.CountItem(m_EquipLvUpData.m_SubItemId), m_EquipLvUpData.costCoin), 
            BagData.instance.CountItem(m_EquipLvUpData.m_SubItemId), m_EquipLvUpData.costCoin);
        }
        else
        {
            int count = 0;
            BagData.Item[] items = null;
            // CheckCompose fills items for the first entry of crossItemIds; a null array leaves
            // all three entries hidden.
            HeroToolkit.CheckCompose(data.m_ItemData.crossItemIds[0], out items, out count); 

            if (items == null)
            {
                return;
            }
            int j = 0;
            //M Range
            if ( j + 2 < items.Length && items[j + 2] != null)
            {
                Icon0.gameObject.SetActive(true);
                GHelper.setSprite(Icon0, items[j + 2].m_ItemData.iconAtlas);
                Label0.text = string.Format(Formatter.ConsumeFormat(BagData.instance.CountItem(items[j + 2].m_ItemData.id), (int)items[j + 2].number)
                    , BagData.instance.CountItem(items[j + 2].m_ItemData.id), items[j + 2].number);
                ++j;
            }
            if ( j + 2 < items.Length && items[j + 2] != null)
            {
                Icon1.gameObject.SetActive(true);
                GHelper.setSprite(Icon1, items[j + 2].m_ItemData.iconAtlas);
                Label1.text = string.Format(Formatter.ConsumeFormat(BagData.instance.CountItem(items[j + 2].m_ItemData.id), (int)items[j + 2].number)
                    , BagData.instance.CountItem(items[j + 2].m_ItemData.id), items[j + 2].number);
                ++j;
            }
            if ( j + 2 < items.Length && items[j + 2] != null)
            {
                Icon2.gameObject.SetActive(true);
                GHelper.setSprite(Icon2, items[j + 2].m_ItemData.iconAtlas);
                Label2.text = string.Format(Formatter.ConsumeFormat(BagData.instance.CountItem(items[j + 2].m_ItemData.id), (int)items[j + 2].number)
                    , BagData.instance.CountItem(items[j + 2].m_ItemData.id), items[j + 2].number);
                ++j;
            }
        }
    }
}
