/*
 * Static helpers for working on Unity GameObject hierarchies. They switch components on or off,
 * destroy them, and apply a layer, particle scale or callback across a subtree. They also
 * instantiate and reposition clones, and find objects by name or by relative path. The methods
 * share no state; Instantiate builds on ResetGameObj, ChangePrefab on Instantiate, and
 * FindChildByNameWithType on FindChildByName. HasReferencePath produces slash-separated paths with
 * ".." steps, in the form FindNextChild resolves when started at the `to` object. Subtree walks
 * include inactive objects, except Edit_SubComponents and the GameObject.Find fallback in
 * FindNextChild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

//提供组件各种操作的工具，查找所有子组件等
public class ComponentToolkit
{
    #region 设置子物体、自身组件的各种属性
    /// <summary>
    /// 设置物体身上的某些组件的可用性
    /// </summary>
    /// <param name="go">目标游戏物体</param>
    /// <param name="enable">开关控制</param>
    /// <param name="list">需要开关的组件类型</param>
    public static void SetMonoBehaviourEnable(GameObject go, bool enable, params Type[] list)
    {
        // Each type is looked up with GetComponent, so only the first component of that type on go
        // itself is switched. A type that is missing gives null and is skipped by both checks
        // below.
        for (int i = 0; i < list.Length; i++)
        {
            Component comp = go.GetComponent(list[i]);
            // Collider is not a Behaviour, so its enabled flag needs its own cast; a component
            // that is neither a Collider nor a Behaviour is left unchanged.
            Collider collider = comp as Collider;
            if (collider) // 针对Collider的特殊处理
            {
                collider.enabled = enable;
            }
            Behaviour behaviour = comp as Behaviour;
            if (behaviour) //针对MonoBehaviour等
            {
                behaviour.enabled = enable;
            }
        }
    }

    /// <summary>
    /// 销毁MonoBehaviour脚本的效果
    /// </summary>
    /// <param name="go">目标物体</param>
    /// <param name="list">需要销毁的脚本</param>
    public static void DestoryMonoBehaviour(GameObject go, params Type[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            // The cast to MonoBehaviour means built-in components named in list, such as
            // Colliders, are skipped rather than destroyed. Object.Destroy is deferred, so the
            // script stays in place until the end of the current frame.
            MonoBehaviour comp = go.GetComponent(list[i]) as MonoBehaviour;
            if (comp)
            {
                Object.Destroy(comp);
            }
        }
    }

    /// <summary>
    /// 设置子物体（含自身）的Layer
    /// </summary>
    public static void SetLayerRecursively(GameObject go, int layer)
    {
        // GetComponentsInChildren with true returns go's own Transform and every descendant,
        // including inactive ones, so the whole subtree gets the layer.
        Transform[] childarr = go.GetComponentsInChildren<Transform>(true);
        foreach (Transform tran in childarr)
        {
            tran.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// 将所有粒子(自身和子物体)进行缩放
    /// </summary>
    /// <param name="factor">比例因子</param>
    public static void SetParticleScaleRecursively(GameObject go, float factor)
    {
        if(!go) return;
        var particles = go.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem particle in particles)
        {
            // The factor multiplies the current start size, so repeated calls compound: a size of
            // 2 scaled by 0.5 twice ends at 0.5.
            particle.startSize *= factor;
        }
    }
    /// <summary>
    /// 设置子物体(含自身)组件上的值
    /// </summary>
    public static void SetGameObjectRecursively(GameObject go,ObjectDo action)
    {
        if(action == null) return;
        // The array holds go itself and all descendants, active or not, and is taken before any
        // callback runs, so objects the action creates are not visited.
        Transform[] childarr = go.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < childarr.Length; i++)
        {
            action(childarr[i].gameObject);
        }
    }
    #endregion

    /// <summary>
    /// 重置物体数据
    /// </summary>
    public static void ResetGameObj(GameObject clone,Transform parent,string rename)
    {
        if(!string.IsNullOrEmpty(rename)) clone.name = rename;
        // Assigning parent keeps the world transform, and the three resets that follow place the
        // clone exactly at the parent's origin with no rotation and unit scale. A null parent
        // moves it to the scene root.
        clone.transform.parent = parent;
        clone.transform.localPosition = Vector3.zero;
        clone.transform.localRotation = Quaternion.identity;
        clone.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 实例化物体
    /// <para>默认将物体设置为identity,并且layer也设为parent的</para>
    /// </summary>
    public static GameObject Instantiate(Transform parent, string rename, Object obj)
    {
        try
        {
            // When obj is not a GameObject the cast yields null and ResetGameObj throws. That
            // exception, like any from Object.Instantiate, is caught below and logged with rename,
            // and the method returns null.
            GameObject clone = Object.Instantiate(obj) as GameObject;

            ResetGameObj(clone,parent,rename);          
            return clone;
        }
        catch (System.Exception e)
        {
            LogManager.GetInstance().LogException("实例化对象错误: " + rename, e);
        }
        return null;
    }

    /// <summary>
    /// 将目标位置拷贝到当前显示物体上 局部
    /// <para>第一个参数是拷贝的目标，第二个参数是拷贝到显示的目标</para>
    /// </summary>
    public static Vector3 CopyPositionToLocal(Transform srcObj,Transform destObj)
    {
        //参数判定
        if (!srcObj)
            return Vector3.zero;
        // Without a destination parent its local space is world space, so the source's world
        // position is returned as is.
        if(!destObj || !destObj.parent)
            return srcObj.position;

        Vector3 pos = srcObj.position;
        // The world point is taken into the space of destObj's parent, which gives the
        // localPosition that puts destObj over srcObj. Example: an unrotated, unscaled parent at
        // world (10,0,0) and a source at (12,3,0) give (2,3,0).
        pos = destObj.parent.worldToLocalMatrix.MultiplyPoint(pos);
        return pos;
    }

    /// <summary>
    /// 删除所有子物体
    /// </summary>
    public static void DestoryChildren(Transform transform,bool isImmediate = false)
    {
        if(!transform) return;

        // Walking from the last child down keeps GetChild(i) valid when DestroyImmediate removes
        // children during the loop. Object.Destroy only takes effect at the end of the frame, so
        // with it childCount does not change while looping.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform child = transform.GetChild(i);
            if(isImmediate)
                Object.DestroyImmediate(child.gameObject);
            else
                Object.Destroy(child.gameObject);
        }
    }
    /// <summary>
    /// 拷贝物体
    /// </summary>
    public static GameObject Copy(GameObject go)
    {
        if (!go) return null;

        // Instantiate without a parent places the copy at the scene root, so it is reparented
        // first and then given the same world position and rotation. localScale is copied after
        // parenting, when both share one parent, so the scales match.
        GameObject copy = Object.Instantiate(go) as GameObject;

        copy.transform.parent = go.transform.parent;
        copy.transform.position = go.transform.position;
        copy.transform.rotation = go.transform.rotation;
        copy.transform.localScale = go.transform.localScale;

        return copy;
    }

    /// <summary>
    /// 替换物体的prefab
    /// </summary>
    public static GameObject ChangePrefab(GameObject target, Object prefab)
    {
        if (!prefab || !target)
            return null;

        // Instantiate puts the replacement under the same parent with the target's name and an
        // identity local transform. The lines below then copy world position, local scale and
        // local rotation from the target.
        GameObject re = Instantiate(target.transform.parent, target.name, prefab);
        re.transform.position = target.transform.position;
        re.transform.localScale = target.transform.localScale;
        re.transform.localRotation = target.transform.localRotation;

        // Destroy is deferred, so until the end of the frame both the old and the new object exist
        // under the parent with the same name.
        UnityEngine.Object.Destroy(target);

        return re;
    }
    
    /// <summary>
    /// 编辑物体及其子物体
    /// </summary>
    public static void Edit_Obj_SubObjs(GameObject go, ObjectDo action)
    {
        if (go == null || action == null)
            return;

        // An explicit stack gives a depth-first walk without recursion; children are pushed first
        // to last and so popped last to first. Example: root A with children B and C visits A,
        // then C and its subtree, then B. Inactive objects are included because transforms are
        // walked directly.
        Stack<Transform> stack = new Stack<Transform>();
        stack.Push(go.transform);
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            action(t.gameObject);

            for (int i = 0; i < t.childCount; i++)
            {
                stack.Push(t.GetChild(i));
            }
        }
    }
    #region 查找 有关 层次结构
    /// <summary>
    /// 是否存在直接的层次结构
    /// <para>即可以在A中查找到B或者可以在B中查找到A</para>
    /// <para>若不存在，则reference值无任何意义</para>
    /// <para>存在的情况下',reference值表示可以通过此相对路径通过from物体找到to</para>
    /// </summary>
    public static bool HasReferencePath(GameObject from,GameObject to, ref string reference)
    {
        // When either object is null the method returns false and leaves reference unchanged. In
        // every true case reference is a path that FindNextChild, started at to, resolves to from.
        if(from && to)
        {
            if (from == to)
            {
                reference = string.Empty;
                return true;
            }

            // Example: with to = Root and from = Root/A/B, the loop builds "A/B", the names
            // leading from to down to from.
            if(from.transform.IsChildOf(to.transform))
            {
                // from为to的子物体
                Transform tran = from.transform;
                reference = from.name;

                while(tran.parent)
                {
                    tran = tran.parent;
                    if (tran == to.transform) break;
                    reference = tran.gameObject.name + "/" + reference;
                }
                return true;
            }

            // Example: with from = Root and to = Root/A/B, one ".." is added per level between
            // them, giving "../..".
            if (to.transform.IsChildOf(from.transform))
            {
                // to为from的子物体
                reference = "..";
                Transform tran;
                tran = to.transform;
                while (tran.parent)
                {
                    tran = tran.parent;
                    if (tran == from.transform) break;
                    reference +="/.."; // 类似这种  ../../..
                }
                return true;
            }


            // 无虚层次关系
            Transform f = to.transform;
            // Neither contains the other, so climb from to, adding one ".." per step, until an
            // ancestor that also contains from is found; objects with no common ancestor return
            // false with an empty reference. Example: to = R/X/Y and from = R/A/B climb to R,
            // giving "../..", then "/A/B" is appended below to make "../../A/B".
            reference = "..";
            bool hasParentToRoot = false;
            while(f.parent)
            {
                f = f.parent;
                if(from.transform.IsChildOf(f))
                {
                    hasParentToRoot = true;
                    break;
                }
                reference += "/..";
            }

            if(!hasParentToRoot)
            {
                reference = string.Empty;
                return false;
            }

            // fullname is the path from the common ancestor f down to from, built by walking
            // from's parents until f is reached.
            string fullname = from.name;
            Transform ff = from.transform;
            while(ff.parent)
            {
                ff = ff.parent;
                if (ff == f) break;
                fullname = ff.gameObject.name + "/" + fullname;
            }

            reference += "/" + fullname;

            return true;
        }
        return false;
    }

    /// <summary>
    /// 获得完整路径，用于代码索引物体
    /// </summary>
    public static string FullNameOfGameObeject(GameObject go)
    {
        if(go)
        {
            // Names are prefixed parent by parent up to the root and a leading slash is added,
            // e.g. "/Root/A/B"; a null object gives an empty string.
            string name = go.name;
            Transform p = go.transform;

            do
            {
                p = p.parent;
                if (p)
                {
                    name = p.gameObject.name + "/" + name;
                }

            } while (p);

            return "/" + name;
        }
        
        return string.Empty;
    }

    /// <summary>
    /// 从Transform下面搜索指定名称的组件
    /// </summary>
    /// <returns>返回找到的组件,没有找到则返回null</returns>
    public static T FindChildCaseName<T>(Transform trans, string go) where T : Component
    {
        // The search covers trans itself and inactive descendants, and the first component whose
        // GameObject name matches exactly is returned.
        T[] ts = trans.GetComponentsInChildren<T>(true);
        if (ts == null) return null;

        for (int i = 0; i < ts.Length; i++)
        {
            T t = ts[i];
            if (t.gameObject.name == go)
            {
                return t;
            }
        }

        return null;
    }
    /// <summary>
    /// Returns an array aligned with go: entry j holds a component whose GameObject is named go[j],
    /// or null if none. When several components share a name, the one found last overwrites earlier
    /// ones.
    /// </summary>
    public static T[] FindChildrenCaseName<T>(Transform trans, string[] go) where T : Component
    {
        T[] ts = trans.GetComponentsInChildren<T>(true);
        T[] result = new T[go.Length];
        for (int i = 0; i < ts.Length; i++)
        {
            T t = ts[i];
            var name = t.gameObject.name;

            for (var j = 0; j < result.Length; j++)
            {
                if (name == go[j]) result[j] = ts[i];
            }
        }
        return result;
    }

    /// <summary>
    /// 从go下查找指定名称的GameObject
    /// <para>go仅仅只是语法糖的id，本身会被遍历</para>
    /// </summary>
    public static GameObject FindChildByName(GameObject go, string name)
    {
        // Checks go itself before any child, then recurses into children from last to first. Among
        // several matches, one in a later sibling's subtree is therefore returned before one in an
        // earlier sibling's. Inactive objects are searched too.
        if (go.name == name)
        {
            return go;
        }
        else
        {
            for (int i = go.transform.childCount-1; i>= 0; --i)
            {
                GameObject g = FindChildByName(go.transform.GetChild(i).gameObject,name);
                if (g != null)
                {
                    return g;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 在途中查询指定名称的指定组件
    /// </summary>
    public static T FindChildByNameWithType<T> (GameObject go, string name) where T : Component
    {
        // Only the first object found by name is checked; if it lacks T the result is null, even
        // when another object with that name has one.
        GameObject obj = FindChildByName(go, name);

        if(obj)
            return obj.GetComponent<T>();

        return null;
    }

    /// <summary>
    /// 在对象树种查找合适的类型对象
    /// </summary>
    public static T FindChildPreferName<T>(Transform tran, string nameMask) where T : Component
    {
        T[] list = tran.GetComponentsInChildren<T>(true);
        if (list == null) return null;

        // Order of choice: an exact name returns at once; otherwise the last component whose name
        // contains nameMask; otherwise the first component; null when there are none. Example:
        // names "panel", "okBtn", "cancelBtn" with mask "Btn" give "cancelBtn".
        T prefer = list.Length > 0 ? list[0] : null;
        for (int i = 0; i < list.Length; i++)
        {
            T t = list[i];

            if (t.name == nameMask) return t;
            if (t.name.Contains(nameMask)) prefer = t;
        }

        return prefer;
    }
    

    /// <summary>
    /// Follows a slash-separated path from target: ".." steps to the parent and any other segment
    /// selects the first direct child with that name, e.g. "../Icon" moves to the parent and then
    /// to its child Icon. If any step fails, the whole string goes to GameObject.Find, which finds
    /// only active objects. A null target or empty path returns target unchanged.
    /// </summary>
    public static GameObject FindNextChild(GameObject target, string target_path)
    {

        if(target &&( !string.IsNullOrEmpty(target_path)))
        {
            Transform node = target.transform;
            Transform tf = null;
            string[] path = target_path.Split('/');
            for (int i = 0; i < path.Length; i++)
            {
                if (path[i] == "..") // 上级路径
                {
                    tf = node.parent;
                }
                else
                {
                    for (int k = 0; k < node.childCount; k++)
                    {
                        Transform temp =  node.GetChild(k);
                        if (temp.gameObject.name == path[i])
                        {
                            tf = temp;
                            break;
                        }
                    }
                }

                node = tf;
                if (node == null)
                {
                    break;
                }
                // tf is cleared so that a segment with no matching child leaves node null and ends
                // the walk.
                tf = null;
            }

            if (node)
            {
                return node.gameObject;
            }
            else
            {
                return GameObject.Find(target_path);
            }
        }
        
        return target;
    }
    #endregion

    #region UnityComponent 相关的操作
    /// <summary>
    /// 用于将确定类型的组件执行某个操作
    /// </summary>
    public static void Edit_SubComponents<T>(Transform tran, ComponentDo<T> action) where T : Component
    {
        if (tran == null || action == null)
            return;

        // Unlike the other walks here, this call omits includeInactive, so components on inactive
        // objects are skipped.
        var comps = tran.GetComponentsInChildren<T>();
        foreach (var comp in comps)
        {
            action(comp);
        }
    }
    

    public static string BindComponent(MonoBehaviour tar)
    {
        return string.Empty;
    }

    public static string CheckComponent(MonoBehaviour srcCom)
    {
        return string.Empty;
    }

    public static string GetGroupName(string path)
    {
        return string.Empty;
    }

    public static void SplitChildrenPosition(Transform tran, Vector3 add, Vector3 deta)
    {
    }

    public static void CleanObjectArray(Component component)
    {
    }

    public static void BindObjectByName(Component component)
    {
    }

    public static void NameGameOjbectAsMenberName(Component component)
    {
    }

    #endregion

    #region 代理定义
    /// <summary>
    /// Callback type for Edit_SubComponents, called once per found component.
    /// </summary>
    public delegate void ComponentDo<T>(T element)
        where T : Component;

    /// <summary>
    /// Callback type for SetGameObjectRecursively and Edit_Obj_SubObjs, called once per visited
    /// GameObject.
    /// </summary>
    public delegate void ObjectDo(GameObject go);
    #endregion
}
