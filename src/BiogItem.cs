/*
 * Fills one cell of the biography list. UpdateBiogItem looks up the runtime entry and the
 * BiographyMain table row for data_id, then shows the award-box text. For type 1 rows it shows a
 * percentage from BiographyManager.BiographySchedule and wires the click. For other rows it shows
 * btn_sub instead. A click stores the runtime entry as BiographyManager's Biography_ID and asks
 * the open BiographyMainWindow to show its details.
 */
using UnityEngine;

using ElviTix.TableUtility;

public class BiogItem : GridItem
{
	[System.NonSerialized]
	public int data_id;
	public int m_BiogID { get { return data_id; } set { data_id = value; } }
	public ButtonAgent BG;
	public Transform btn_sub;
	public UILabel m_lb_level;

	BiographyMainWindow parent;
	BiographyMain dataTable;
	BiographyData.Biography data;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
		gameObject.SetActive(true);
	}

	public void UpdateBiogItem()
	{
		data = DataManager.Instance.BiographyData.getById(data_id);
		parent = WindowManager.Instance.findWindow("BiographyMainWindow") as BiographyMainWindow;
		// Returning here leaves the cell as it was. parent must be set before a click can be
		// handled, because onBiogClicked calls it without a check.
		if (parent == null){ return;}
		dataTable = TableManager.GetInstance().GetData<BiographyMain>(data_id);
		if (dataTable == null) { return; }
		if (!gameObject.activeSelf) { gameObject.SetActive(true); }
		BG.gameObject.SetActive(true);
		int boxId = dataTable.awardBoxID;
		m_lb_level.m_Content = string.Format("{0}", MainToolkit.LookUpDictionary(boxId));
		if (dataTable.type == 1)
		{
			btn_sub.gameObject.SetActive(false);
			BG.m_Label.gameObject.SetActive(true);
			BG.m_SubTitle.gameObject.SetActive(true);
			BG.m_SubTitle.m_Content = string.Format("{0}%", BiographyManager.GetInstance().BiographySchedule(data.bId));
			// Only type 1 rows assign the click handler. A cell reused for another type keeps
			// whatever handler it had before.
			BG.m_ClickOnClick = onBiogClicked;

		}
		else
		{
			BG.m_Label.gameObject.SetActive(false);
			BG.m_SubTitle.gameObject.SetActive(false);
			btn_sub.gameObject.SetActive(true);
		}
	}

	void onBiogClicked(GameObject go)
	{
		BiographyManager.GetInstance().Biography_ID = DataManager.Instance.BiographyData.getById(data_id);
		parent.ShowBiographyDetails();
	}
}
