/*
 * Once a camera track ends, locks the battle camera onto the fight camera transform.
 */
using UnityEngine;

public class BattleCameraCallback : MonoBehaviour
{
    void OnTrackEnd()
    {
        BattleCameraDummy.GetInstance().SetFixCamera(BattleSceneManager.GetInstance().GetFightCameraTrans());
    }
}
