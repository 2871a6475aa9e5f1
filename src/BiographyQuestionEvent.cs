/*
 * Shows one biography question, sends the chosen answer to the server and plays the outcome.
 * InitQuestionEvent fills the picture, text and answer buttons from the BiographyQuestion row. A
 * click sends the button index with opcode 9, and QuestionOver handles the reply by unlocking
 * points and then either showing feedback text (type 1) or grading the answer (type 2). The story
 * is ended through the biography window at one of three points: at once, from the feedback click,
 * or after a correct type-2 answer.
 */
using com.elvitix.mo.message;
using System.Collections.Generic;
using ElviTix.TableUtility;
using UnityEngine;

public class BiographyQuestionEvent : MonoBehaviour
{
	public Transform m_QuestionInside;
	public ButtonAgent m_feedback;
	public UITexture m_QuestionTexture;
	public UILabel m_QuestionLabel;

	public UIButton[] ibtn_choose;

	private BiographyData.Biography mBiography;
	private BiographyQuestion mQuestion;


	private BiographyWindow mBiographyWindow;

	private int chooseAnswer = -1;

	void Start()
	{
	}

	public void InitQuestionEvent(int id)
	{
		m_QuestionInside.gameObject.SetActive(true);
		m_feedback.gameObject.SetActive(false);

		mBiographyWindow = WindowManager.Instance.findWindow("BiographyWindow") as BiographyWindow;

		if (mBiographyWindow == null)
		{
			return;
		}

		mBiography = BiographyManager.GetInstance().mCurrentEntry;

		if (mBiography == null)
		{
			return;
		}

		mQuestion = TableManager.GetInstance().GetData<BiographyQuestion>(id);

		if (mQuestion == null)
		{
			return;
		}

		// A question without an image is not shown, and the story step ends at once.
		if (string.IsNullOrEmpty(mQuestion.image))
		{
			mBiographyWindow.ItemClickEndStory();
			return;
		}

		//设置提干图片
		GHelper.setSprite(m_QuestionTexture, mQuestion.image);

		//设置题干文字
		m_QuestionLabel.text = string.Format(MainToolkit.LookUpDictionary(mQuestion.questionTextId));

		//设置选项区
		List<int> list = new List<int>(mQuestion.OptionTips);

		// A button is shown only when the options have an entry for its slot and that text id is
		// positive; the others are hidden.
		for (int i = 0; i < ibtn_choose.Length; i++)
		{
			if (i < list.Count && list[i] > 0)
			{
				ibtn_choose[i].gameObject.SetActive(true);
				UILabel label = ComponentToolkit.FindChildByNameWithType<UILabel>(ibtn_choose[i].gameObject, "m_AnswerLabel");
				if (label)
				{
					label.text = string.Format(MainToolkit.LookUpDictionary(list[i]));
				}

				UIEventListener.Get(ibtn_choose[i].gameObject).onClick = chooseOnClick;
			}
			else
			{
				ibtn_choose[i].gameObject.SetActive(false);
			}
		}

		base.gameObject.SetActive(true);

		TweenCtrl tween = base.gameObject.GetComponent<TweenCtrl>();

		if(tween)
		{
			tween.PlayForward();
		}
	}


	private void chooseOnClick(GameObject btn)
	{
		for(int i = 0; i < ibtn_choose.Length; i++)
		{
			if (ibtn_choose[i].gameObject == btn)
			{
				// The answer sent is the button's index in ibtn_choose, which is also the index
				// used into ResultId and for the option tween.
				chooseAnswer = i;
                CSOperateBiography req = PacketDistributed.CreatePacket(MessageID.CSOperateBiography) as CSOperateBiography;
                req.biographyId = mBiography.id;
                req.Opcode = 9;
                req.answer = chooseAnswer;
                MainToolkit.netManager.Request(req, MessageID.SCOperateBiographyRet, new MainToolkit.RecieveNetMsgBrodcast[] { new MainToolkit.RecieveNetMsgBrodcast(QuestionOver) }); 

            }
		}
	}

	private void QuestionOver(int code, object ret)
	{
		if(code == 0)
		{
			BiographyManager.GetInstance().UnLockThePoints(BiographyManager.GetInstance().mCurrentEntry.id, false, true);

			// Type 1 shows the feedback text for the chosen answer; type 2 grades it, treating the
			// first positive entry of ResultId as correct.
			if(mQuestion.questionType == 1)
			{
				m_QuestionInside.gameObject.SetActive(false);
				m_feedback.gameObject.SetActive(true);
				m_feedback.delegates = onTextClicked;
				// The feedback text is looked up only when the answer has one, so a short ResultId
				// leaves the label unchanged.
				if(chooseAnswer < mQuestion.ResultId.Length)
				{
					m_feedback.m_Label.text = MainToolkit.LookUpDictionary(mQuestion.ResultId[chooseAnswer]);
				}
			}
			else if(mQuestion.questionType == 2)
			{
				// A wrong answer also calls UnLockCurPoints before the fault animation plays.
				if(chooseAnswer == WhichIsTrue(mQuestion.ResultId))
				{
					PlayTweenCtrl(chooseAnswer, true);
				}
				else
				{
					BiographyManager.GetInstance().UnLockCurPoints(BiographyManager.GetInstance().mCurrentEntry.id, false, true);
					PlayTweenCtrl(chooseAnswer, false); 

				}
			}

			// A correct type-2 answer ends the story here while its right animation plays;
			// OnTweenOver later updates the end item and hides this panel.
			if (mQuestion.questionType == 2 && chooseAnswer == WhichIsTrue(mQuestion.ResultId))
			{
				mBiographyWindow.ItemClickEndStory();
			}          
            // Reset to -1 so no answer carries over to the next question.
            chooseAnswer = -1;

        }
        else
        {
			LogManager.GetInstance().LogError("答题服务器返回错误码：" + code);
        }
    }


	/// <summary>
	/// 播放选项的特效
	/// </summary>
	public void PlayTweenCtrl(int index, bool if_right)
	{

		TweenCtrl tween = ibtn_choose[index].gameObject.GetComponent<TweenCtrl>();
		if (tween)
		{
			tween.dele_OnOver = OnTweenOver;
			tween.Play(new SampleStrFilter(if_right ? "right" : "fault", false), new TweenCtrl.PlayMode[1]);
		}
	}

	private void OnTweenOver(TweenCtrl.PlayMode mode, bool isfinish)
	{
		if(isfinish)
		{
			// Runs only when the tween finished: the end item is set and its tween cleared through
			// JustDisTween on every matching point.
			mBiographyWindow.SetBiographyItem(BiographyManager.GetInstance().mEndId, true, BiographyManager.State.None);

			for (int i = 0; i < mBiographyWindow.mmPBiographymap.points.Length; i++)
			{
				BiographyItem item = mBiographyWindow.mmPBiographymap.points[i].GetComponentInChildren<BiographyItem>();
				if (item != null && item.itemId == BiographyManager.GetInstance().mEndId)
				{
					item.JustDisTween();
				}
			}
			base.gameObject.SetActive(false);
		}
	}

	public void onTextClicked(GameObject go)
	{
		base.gameObject.SetActive(false);
		mBiographyWindow.ItemClickEndStory();
	}

	/// <summary>
	/// Returns the index of the first positive entry, or -1: [0, 0, 4, 7] gives 2, and an array
	/// with no positive entry gives -1, which no clicked index can match.
	/// </summary>
	private int WhichIsTrue(int[] datas)
	{
		int result = -1;

		List<int> list = new List<int>(datas);

		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] > 0)
			{
				result = i;
				break;
			}
		}

		return result;
	}
	private void OnDisable()
	{
		// Hides the right and fault marks on every button so the next showing starts without them.
		for(int i = 0; i < ibtn_choose.Length;i++)
		{
			UISprite sprite2 = ComponentToolkit.FindChildByNameWithType<UISprite>(ibtn_choose[i].gameObject, "m_fault");
			if(sprite2)
			{
				sprite2.alpha = 0;
			}

			UISprite sprite = ComponentToolkit.FindChildByNameWithType<UISprite>(ibtn_choose[i].gameObject, "m_right");
			if (sprite)
			{
				sprite.alpha = 0;
			}
		}
	}
}
