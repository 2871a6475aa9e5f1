/*
 * Starts a cutscene when the scene starts, using a file named in the inspector or one handed over
 * through SceneManager.nextSceneName.
 */
using UnityEngine;

public class SitcomTrigger : MonoBehaviour {

    public string sitcomFile;
    void Start()
    {
        var nextSceneName = SceneManager.Instance.nextSceneName;
        if (nextSceneName != null)
        {
            sitcomFile = nextSceneName;
            // Cleared so that the handed-over name is used only once.
            SceneManager.Instance.nextSceneName = null;
        }
        if (string.IsNullOrEmpty(sitcomFile))
        {
            return;
        }
        if (SitcomSystem.Instance.SitcomTrigger(sitcomFile))
        {
            NormalBattleCtrl battleCtrl = GetComponent<NormalBattleCtrl>();
            if (battleCtrl != null)
            {
                // Battle control on this object is turned off only when the cutscene actually
                // starts.
                battleCtrl.enabled = false;
            }
        }
    }
}
