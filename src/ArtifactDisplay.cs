/*
 * Shows an artifact's model and description in a window. ShowArtifact stores the artifact in
 * UIStat and opens the window. Start takes it back out, falls back to the manager's current
 * artifact, and closes the window if none is valid. Otherwise Start loads the prefab, and the load
 * callback places the model.
 */
using System;
using UnityEngine;

public class ArtifactDisplay : WindowActor
{
	public static void ShowArtifact(Artifact art, JumpType type)
	{
		if (art == null || type == JumpType.forback)
			return;
		UIStat.Instance.SetValue("ArtifactDisplay.artifact", art);
		ArtifactDisplay.m_humanWindow.RedirectToWindow("ArtifactDisplay", type);
	}

	protected override void Start()
	{
		base.Start();
		// RemoveValue consumes the stored artifact, so a later opening without ShowArtifact shows
		// the manager's current one.
		Artifact art = UIStat.Instance.RemoveValue<Artifact>("ArtifactDisplay.artifact");

		if (art == null)
			art = ArtifactManager.CurrentArtifact;

		if (art == null || !art.IsArtifactValid)
		{
			//先关闭
			ArtifactDisplay.m_humanWindow.CloseWindowTotally("ArtifactDisplay", false);
		}
		else
		{
			if (nameLable)
			{
				nameLable.text = art.NameDesc;
			}

			ResHelper.SingleLoadAsset(art.artifactBase.Prefab, OnGetModel, 0);
		}

	}

	private void OnGetModel(int index, UnityEngine.Object assets)
	{
		Transform parent = modelParent ? modelParent : transform;
		GameObject go = ComponentToolkit.Instantiate(parent, "model", assets);

		var ai = go.AddComponent<ModelAI>();
		ai.SetUIStatus(UpdateRenderQAsParentPanel.RenderType.top, 0);
		UIBox box = ai.UIBox;
		if (box)
		{
			box.SetBottomCenter(parent.position);
		}
	}

	protected override bool OnWindowEvent(WindowEvent evt)
	{
		// Losing focus closes the window completely, and every event returns true.
		if (evt == WindowEvent.onLostFocus)
			ArtifactDisplay.m_humanWindow.CloseWindowTotally("ArtifactDisplay", false);
		return true;
    }
	public const string ModuleName = "ArtifactDisplay";

	public override string GetModuleName
	{
        get { return ModuleName; }
	}



	public Transform modelParent = null;

	public UILabel nameLable = null;
}
