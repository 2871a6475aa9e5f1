/*
 * When the component is enabled, it loads the asset at m_ResPath through ResManager, either
 * synchronously or through a callback. It instantiates the asset under this transform at zero
 * local position and unit scale, and keeps it hidden until DisplayObject runs m_ActiveDelay
 * seconds later. DisplayObject sets the layer, shows the model, asks a sibling
 * UpdateRenderQAsParentPanel to rescan materials, and then disables the component. m_Instance and
 * m_LastResPath let a re-enable with an unchanged path keep the existing model.
 */
using UnityEngine;
using System;

public class RuntimeModelLoader : MonoBehaviour {
    public UnityEngine.Object m_Prefab;
    public string m_ResPath;
    public string m_Layer = "UI";

    public bool m_SyncLoad = false;
    public float m_ActiveDelay;

	GameObject	m_Instance		= null;
    string		m_LastResPath   = null;

	void OnEnable() {
		// An empty path switches the component off without loading anything.
		if (string.IsNullOrEmpty(m_ResPath)) {
			enabled	= false;
			return;
		}
		if (m_Instance) {
			if (m_LastResPath == m_ResPath) {
				return;
			}
			Destroy(m_Instance);
			m_Instance = null;
		}
		// The path is recorded before loading starts, so the next enable compares against the path
		// that was requested.
		m_LastResPath = m_ResPath;

        if (m_SyncLoad) {
            var rt = ResManager.Instance.loadAssetSync(
                m_ResPath);
            OnLoadAssetFinish(rt);
        }
        else {
            ResManager.Instance.loadAsset(
                m_ResPath,
                OnLoadAssetFinish);
        }
	}
        
    // callback
    void OnLoadAssetFinish(UnityEngine.Object asset, object p1=null,
		object p2=null, object p3=null)
    {
        // A null asset leaves m_Instance null and the component still enabled.
        if (asset) {
           
            m_Instance = ComponentToolkit.Instantiate(
                transform, asset.name, asset);
            m_Instance.transform.localPosition = Vector3.zero;
            m_Instance.transform.localScale = Vector3.one;

            // delay active
			m_Instance.gameObject.SetActive(false);
            // The name string must match the DisplayObject method.
            Invoke("DisplayObject", m_ActiveDelay);
        }
    }

    void DisplayObject() {
        int layer = LayerMask.NameToLayer(m_Layer);
        if(layer != m_Instance.layer) {
            ComponentToolkit.SetLayerRecursively(m_Instance, layer);
        }

        m_Instance.gameObject.SetActive(true);

		// when model was loaded, tell render to find new materials
		UpdateRenderQAsParentPanel updater = 
			GetComponent<UpdateRenderQAsParentPanel>();
		if(updater) {
			updater.FindMaterials();
			updater.m_UpdateNow = true;
		}

        // Being disabled lets the next OnEnable repeat the path check.
        enabled = false;
    }
}
