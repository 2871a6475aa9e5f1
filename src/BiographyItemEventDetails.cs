/*
 * Fills one biography event entry from table data and wires its battle buttons. Start finds the
 * open BiographyWindow, looks up the current event's detail row and its skill group, sets the
 * icon, the mark and a stage tint, and then shows either the recur button or the lower button.
 * Both click handlers need the window and row that Start stored. When no battle attempt is left
 * they hand over to the window's purchase step; otherwise they open the battle front.
 */
using UnityEngine;


public class BiographyItemEventDetails : MonoBehaviour {


	public UISprite m_EnemyIcon;
	public UISprite m_EnemyBox;
	public UISprite m_EnemyMark;

	public ButtonAgent m_RecurButton;
	public ButtonAgent m_LowerButton;
	private BiographyWindow m_BiograhpyWindow = null;
    private ElviTix.TableUtility.BiographyDetails m_BiogDetail;

	void Start () {

		// With no BiographyWindow open, this returns before changing visibility, sprites or button
		// handlers.
		m_BiograhpyWindow = WindowManager.Instance.findWindow("BiographyWindow") as BiographyWindow;
		if(m_BiograhpyWindow == null)
		{
			return;
		}
		gameObject.SetActive(true);

		int detailID = BiographyManager.GetInstance().m_Biography.EventID;

        m_BiogDetail = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.BiographyDetails>(detailID);
		// A missing detail row or skill group hides the whole entry rather than showing partial
		// data.
		if(m_BiogDetail == null)
		{
			gameObject.SetActive(false);
			return;
		}

        ElviTix.TableUtility.BiographySkillGroup skillGroup = ElviTix.TableUtility.TableManager.GetInstance().GetData<ElviTix.TableUtility.BiographySkillGroup>(m_BiogDetail.BiographySkillGroupID);
		if(skillGroup == null)
		{
			gameObject.SetActive(false);
			return;
		}

		GHelper.setSprite(m_EnemyIcon,m_BiogDetail.Icon);
		GHelper.setSprite(m_EnemyMark,skillGroup.BiggraphyMark);

		// Stages other than 1, 11, 2 and 12 leave the box colour unchanged.
		if(m_BiogDetail.Stage == 1) //普通
		{
			m_EnemyBox.color = new Color(70f/255f,1f,1f);
		}
		else if(m_BiogDetail.Stage == 11) //普通BOSS
		{
			m_EnemyBox.color = new Color(215f/255f,0f,225f/255f);
		}
		else if(m_BiogDetail.Stage == 2 || m_BiogDetail.Stage == 12 )
		{
			m_EnemyBox.color = new Color(1f,0f,0f);
		}
		// With an EvenNum of 3 or more, only the lower button shows. Below 3, only the recur
		// button shows, and its label puts the skill group name into dictionary text 120910.
		if(BiographyManager.GetInstance().m_Biography.EvenNum>=3)//达到3条路线
		{
			m_RecurButton.gameObject.SetActive(false);
			m_LowerButton.gameObject.SetActive(true);
			m_LowerButton.OnClickHanlder = onLowerBtnClick;
		}
		else//现在只有1条路线 有重走
		{
			m_RecurButton.gameObject.SetActive(true);
			m_LowerButton.gameObject.SetActive(false);
			m_RecurButton.m_Label.text = string.Format(MainToolkit.LookUpDictionary(120910),MainToolkit.LookUpDictionary(skillGroup.SkillGroupNameID));
			m_RecurButton.OnClickHanlder = onRecurBtnClick;
        }

        PlayTweenCtrl();


    }

	void onRecurBtnClick(GameObject go)
	{
		if(PlayerManager.GetInstance().CurrentBioBattleTimes < 1)
		{
			m_BiograhpyWindow.CheckBuyStep();
			return;
		}
		
		if(m_BiogDetail.Stage == 2 ||  m_BiogDetail.Stage == 12 || m_BiogDetail.Stage == 1 || m_BiogDetail.Stage == 11)
		{
			m_BiograhpyWindow.ShowBattleFront(m_BiogDetail,m_BiogDetail.FrontModel);
		}
		else
		{
			LogManager.GetInstance().LogError("BiographyWindow onRecurBtnClick error",LogManager.ModuleFilter.Default);
		}
	}

	void onLowerBtnClick(GameObject go)
	{
		if(PlayerManager.GetInstance().CurrentBioBattleTimes < 1)
		{
			m_BiograhpyWindow.CheckBuyStep();
			return;
		}

		if(m_BiogDetail.Stage == 2 ||  m_BiogDetail.Stage == 12 || m_BiogDetail.Stage == 1 || m_BiogDetail.Stage == 11)
		{
			// The manager flag is set before the battle front opens, which separates this path
			// from recur, which leaves the flag alone.
			BiographyManager.GetInstance().IsLower = true;
			m_BiograhpyWindow.ShowBattleFront(m_BiogDetail,m_BiogDetail.FrontModel);
		}
		else
		{
			LogManager.GetInstance().LogError("BiographyWindow onLowerBtnClick error",LogManager.ModuleFilter.Default);
		}
	}



    public void PlayTweenCtrl()
    {
        // Uses the last two decimal digits of the detail id. For example, 1057 gives 57, which is
        // above 56, so "left" plays; 1056 plays "right".
        int number = BiographyManager.GetInstance().m_CurDetailID % 100;

        TweenCtrl t = gameObject.GetComponent<TweenCtrl>();
        if (t != null)
        {
            t.Play(new SampleStrFilter(number <= 56 ? "right" : "left"), TweenCtrl.PlayMode.Plain);
        }
    }

}
