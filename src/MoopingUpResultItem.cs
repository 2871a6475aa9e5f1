/*
 * Plays the sweep result screen. It creates one hero item per hero in the current FBData, runs
 * their experience animations, then shows two reveal objects with screen shakes. Unity runs the
 * IEnumerator Start as a coroutine, so the waits below do not block the frame.
 */
using System.Collections;
using UnityEngine;

public class MoopingUpResultItem : MonoBehaviour
{
    public Object heroPrefab;
    public Transform[] heroItemMount = new Transform[4];
    public GameObject sheng;
    public GameObject li;

    /// <summary>
    /// Holds four entries, so at most four heroes can be filled.
    /// </summary>
    private StatementHero[] StatementHeroArr = new StatementHero[4];
    private int heroLength;

    private IEnumerator Start()
    {
        FBData data = DataManager.manager.mFBData;
        heroLength = data.heros.Count;
        MoopingUpData mudata = DataManager.manager.mMoopingUpData;
        //效果初始化
        for (int i = 0; i < heroLength; i++)
        {
            GameObject temp = Instantiate(heroPrefab) as GameObject;
            temp.name = i.ToString();
            temp.transform.parent = heroItemMount[i];
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            StatementHeroArr[i] = temp.GetComponent<StatementHero>();
            StatementHeroArr[i].heroId = data.heros[i].heroID;
            // Every hero gets the same mExp from MoopingUpData, while level and current experience
            // come from that hero's FBData entry.
            StatementHeroArr[i].heroExp = mudata.mExp;
            StatementHeroArr[i].heroLv = data.heros[i].lvl;
            StatementHeroArr[i].heroCurExp = data.heros[i].curExp;
        }

        //效果演示
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < heroLength; i++)
        {
            // Relies on each mount having the new instance as its first child.
            StatementHero statementHero = heroItemMount[i].GetChild(0).GetComponent<StatementHero>();
            statementHero.showHeroExpAnimation(onExpAnimationFinish);
        }
        StartCoroutine(resultAnimation());
    }
    private void onExpAnimationFinish()
    {

    }
    private IEnumerator resultAnimation()
    {
        // sheng appears with a shake 0.5 seconds after the animations start, and li appears with a
        // second shake 0.5 seconds later.
        yield return new WaitForSeconds(0.5f);
        WindowManager.INSTANCE.shake(new Vector3(0.05f, 0.05f, 0), 0.5f);
        sheng.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        WindowManager.INSTANCE.shake(new Vector3(0.05f, 0.05f, 0), 0.5f);
        li.SetActive(true);
    }
}
