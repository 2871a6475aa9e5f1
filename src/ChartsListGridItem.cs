/*
 * A grid entry that keeps a TableCharts row and shows its ordinal name from the string dictionary.
 * m_stCharts and playerNameLabel are aliases for ChartsData and ordName.
 */
using UnityEngine;
using ElviTix.Common;
using ElviTix.TableUtility;
using ElviTix;
public class ChartsListGridItem : GridItem
{
    public UILabel ordName;

    private TableCharts m_chartsData;
    public TableCharts m_stCharts { get { return ChartsData; } }
    public UILabel playerNameLabel { get { return ordName; } }

    public TableCharts ChartsData
    {
        get { return m_chartsData; }
    }
    
    public void InitInfo(TableCharts charts)
    {
        m_chartsData = charts;
        ordName.text = Strings.LookUpDictionary(charts.OrdinalId);
    }

    protected override void Update()
    {
        base.Update();
    }
}
