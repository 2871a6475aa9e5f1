/*
 * Displays one skill icon entry whose fields are assigned by its owner before it is shown, and
 * fades all of its widgets together through the alpha setter.
 */
using UnityEngine;

public class BeheadUIItem : MonoBehaviour
{
	public UISprite skillSp;
	public UISprite skillTypeSp;
	public UISprite backSp;
	public UILabel harmLb;
	public ParticleSystem effect;
	public bool hero;
	public ElviTix.TableUtility.SkillBase skill_base;
	public string label_text;
	public Color label_color;
	private UIWidget[] _Widgets;
	
	public BeheadUIItem ()
	{
	}

	void Awake()
	{
		_Widgets = GetComponentsInChildren<UIWidget>();
	}

	void Start()
	{
		// OnEnable can run during Instantiate, before the owner sets skill_base, and then returns
		// early. Calling it again here applies the fields once they are set.
		OnEnable(); 
	}

	void OnEnable()
	{
		if(skill_base == null)
			return;
		GHelper.setSprite(skillSp,skill_base.iconNum);
		skillTypeSp.spriteName = SkillManager.GetSkillTypeIcon (skill_base);
		backSp.spriteName = hero ? "skillbg_blue":"skillbg_purple";
		harmLb.text = label_text;
		harmLb.color = label_color;
	}

	public float alpha{
		set{
			for(int i=0,imax=_Widgets.Length;i<imax;++i)
				_Widgets[i].alpha = value;
		}
	}

	public void showEffect()
	{
		effect.Play ();
	}
}
