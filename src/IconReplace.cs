/*
 * Builds a sprite name from mTxt with Strings.DefaultComplateStr and applies it to the attached
 * UISprite when enabled, then disables itself so it does no further work.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class IconReplace : MonoBehaviour
{
    private UISprite mSprite;

    public UISprite Sprite
    {
        get
        {
            // Unity's bool check on a component also treats a destroyed sprite as missing, so it
            // is fetched again.
            if (!mSprite)
            {
                mSprite = base.GetComponent<UISprite>();
            }
            return mSprite;
        }
    }

    public string mTxt;

    void OnEnable()
    {
        string str = Strings.DefaultComplateStr(mTxt);
        GHelper.setSprite(Sprite, str);
        base.enabled = false;
    }

    void OnDestroy()
    {
        mSprite = null;
    }
}
