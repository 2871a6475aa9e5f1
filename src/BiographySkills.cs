/*
 * Shows one biography item cell. updateSkillsItem reads the BiographyItems row for primaryID and
 * hides the cell when no row exists. Otherwise it sets the frame and level sprites and wires the
 * button. Start looks up the open BiographyWindow.
 */
using UnityEngine;
using ElviTix.TableUtility;

public class BiographySkills : GridItem {

	public ButtonAgent skillBtn;
	public UISprite NameFram;
	public UISprite Level;
	private BiographyWindow mWindow;
	private BiographyItems mItemsConfig;
	public int primaryID;
	/// <summary>
	/// eventId aliases primaryID, so setting either one chooses the row that updateSkillsItem
	/// reads.
	/// </summary>
	public int eventId { get { return primaryID; } set { primaryID = value; } }

	void Start()
	{
		mWindow = WindowManager.Instance.findWindow("BiographyWindow") as BiographyWindow;
		if(mWindow == null)
		{
			return;
		}
	}

	public void updateSkillsItem()
	{
    
        mItemsConfig = TableManager.GetInstance().GetData<BiographyItems>(primaryID);
        
		if(mItemsConfig == null)
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		NameFram.gameObject.SetActive(true);
		Level.gameObject.SetActive(true);

        
		GHelper.setSprite(NameFram, mItemsConfig.nameFrame);
		GHelper.setSprite(Level, Formatter.ReflectLevelBoxSpr(mItemsConfig.skillLv, false));

		skillBtn.OnClickHandler = onSkillsBtnClick;

    }

	void onSkillsBtnClick(GameObject go)
	{

	}

	void OnDestroy() {
		
    }

}
