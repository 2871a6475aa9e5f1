using UnityEngine;

public class RuinsComingHelp : MonoBehaviour
{
    public ButtonAgent m_Comite;
    public GameObject m_model;
	// Use this for initialization
	void Start () 
    { 
        m_Comite.mPressCallback = new UIEventListener.VoidDelegate(Comit_Click);
        // The model's materials are replaced only when a battle scene manager exists.
        if (null != BattleSceneManager.GetInstance())
        {
			// replace render material
			HeroToolkit.ReplaceRenderMaterial(m_model, m_model.name);
        }      
	}


	// Update is called once per frame
	void Update () 
    {	      
	}

    void Comit_Click(GameObject go)
    {
        // Confirms the front dialog with result 1, the value the confirm callbacks accept.
        MsgCenter.MsgDialog dialog = MsgCenter.instance.first;
        if (dialog != null)
            MsgCenter.Submit(dialog.m_iMark, 1);       
    }

}
