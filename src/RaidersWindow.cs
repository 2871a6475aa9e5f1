/*
 * Shows the boss preview for the current dungeon. Start looks up the dungeon's schedule row, sets
 * the boss name and asks the loader for the avatar model. onLoadFinish mounts that model under
 * avatarPos once loading completes. Scale and path travel through the loader as user data, so the
 * callback gets them back.
 */
using UnityEngine;
using ElviTix.TableUtility;

public class RaidersWindow : Window {

	public UILabel dungeonName;
	public Transform avatarPos;

	public ButtonAgent btnClose;

	protected override void Start() {
		this.btnClose.onClick = this.onClose;
		
		int dungeonId = (int)DataManager.DungeonInfo.dungeonId;
		DungeonSchedule data = (DungeonSchedule)TableManager.GetInstance().GetDataByKey(typeof(DungeonSchedule), dungeonId);
		this.dungeonName.text = GHelper.id2Str (data.boss_preface_desc[0]);

		HeroModel heroModel = (HeroModel)TableManager.GetInstance().GetDataByKey(typeof(HeroModel), data.avatar[0]);
		// An avatar_type[0] of 1 picks displayA; any other value picks displayB.
		string path = data.avatar_type[0] == 1 ? heroModel.displayA : heroModel.displayB;
		float scale = heroModel.uiscale;
		ResManager.GetInstance().load(path, new ResManager.OnLoadFinish(this.onLoadFinish), scale, path, null,
		                              ResManager.ResideType.None);
	}

	private void onClose(GameObject import) {
		closeWindow();
	}
	
	private void onLoadFinish(GameObject obj, object scale = null, object path = null, object buff = null) {
		
		ParticleSystemTool.hidePargicleSystem(obj);
		
		obj.transform.parent = this.avatarPos;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localPosition = Vector3.zero;
		// scale comes back boxed from the load call, so it must still hold the float uiscale
		// passed in Start.
		obj.transform.localScale = Vector3.one * (float)scale;
		obj.GetComponent<CharacterController>().enabled = false;
		// With root motion off, animations cannot move the model away from avatarPos.
		obj.GetComponent<Animator>().applyRootMotion = false;
		obj.AddComponent<ModelAI>();
		NGUITools.SetLayer(obj, this.gameObject.layer);
		HeroToolkit.ReplaceRenderMaterial(obj, (string)path);
	}
}
