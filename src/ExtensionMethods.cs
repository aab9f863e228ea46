/*
 * Extension helpers on Unity types for resetting transforms, building node paths, deep child
 * lookup and creating UI objects under a slash path. They also switch a target between plain Text
 * and its XJText component, and forward events and view pushes to shared singletons. ChangeText
 * disables the XJText and ChangeLocalizationText enables it again, so each reverses the other's
 * toggle. The methods keep no state except GetNodePath, which builds its result in a private
 * static field across recursive calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public static class ExtensionMethods
{
    /// <summary>
    /// 重置位移信息
    /// </summary>
    public static void ResetTransformation(this Transform trans)
    {
        // Position is zeroed in world space, while rotation and scale are reset in local space.
        trans.position = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }

    /// <summary>
    /// Accumulator shared across the recursive GetNodePath calls; it must be empty when a new
    /// lookup starts.
    /// </summary>
    private static string nodePath = string.Empty;

    /// <summary>
    /// 搜索节点路径
    /// </summary>
    public static string GetNodePath(this Transform trans)
    {
        // Prepends each ancestor's name on the way up: called on B in Root/A/B, the field goes B,
        // then A/B, then Root/A/B.
        if (nodePath == string.Empty)
        {
            nodePath = trans.name;
        }
        else
        {
            nodePath = trans.name + "/" + nodePath;
        }

        if (trans.parent != null)
        {
            //搜索子节点递归调用
            return GetNodePath(trans.parent);
        }

        // At the root the path is complete; clearing the field before returning lets the next call
        // start from an empty path.
        string str = nodePath;
        nodePath = string.Empty;
        return str;
    }

    public static Transform FindDeepChild(this Transform trans, string childName)
    {
        // Find checks the direct children by name (or a slash path) first; only on a miss does the
        // search go depth-first through each child, returning the first match or null.
        Transform resultTrans = trans.Find(childName);

        if (resultTrans == null)
        {
            foreach (Transform child in trans)
            {
                resultTrans = child.FindDeepChild(childName);
                if (resultTrans != null)
                {
                    return resultTrans;
                }
            }
        }

        return resultTrans;
    }


    /// <summary>
    /// 设置单例的组件
    /// </summary>
    public static T AddSingleComponent<T>(this GameObject gameObject) where T : Component
    {
        // Returns the existing T if there is one, so repeated calls don't add a second copy.
        if (gameObject.GetComponent<T>() != null)
        {
            return gameObject.GetComponent<T>();
        }

        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// 根据路径创建UI
    /// </summary>
    public static void CreateUIComponent<T>(this Transform target, string path)
    {
        var type = typeof(T);
        // Only Button, Image and Text are created; any other T just logs a message.
        if (type == typeof(Button))
        {
            AddComponentWithPath(target, type, path);
        }
        else if (type == typeof(Image))
        {
            AddComponentWithPath(target, type, path);
        }
        else if (type == typeof(Text))
        {
            AddComponentWithPath(target, type, path);
        }
        else
        {
            Debug.Log("添加" + type.Name + "功能暂未完成");
        }
    }

    public static void AddComponentWithPath(this Component target, Type componentType, string path)
    {
        // For "Panel/Title" the segments before the last ("Panel") are rejoined and looked up
        // under target as the parent, and a new object named "Title" is made there; a single
        // segment puts it directly under target.
        string[] subPaths = path.Split('/');
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < subPaths.Length - 1; i++)
        {
            if (sb.Length > 0)
            {
                sb.Append('/');
            }

            sb.Append(subPaths[i]);
        }

        Transform parent;
        if (sb.Length > 0)
        {
            parent = target.transform.Find(sb.ToString());
        }
        else
        {
            parent = target.transform;
        }

        GameObject gameObject = new GameObject(subPaths[subPaths.Length - 1]);
        gameObject.transform.SetParent(parent);
        gameObject.AddComponent<RectTransform>();
        gameObject.AddComponent(componentType); /* Graphic 会添加RectTransfrom 属性*/
    }


    public static void ChangeText(this Component target, string text)
    {
        if (target == null)
        {
            return;
        }

        // The XJText is disabled before the Text is written; ChangeLocalizationText enables it
        // again.
        XJText localizationText = target.GetComponent<XJText>();
        if (localizationText != null)
        {
            localizationText.enabled = false;
        }

        Text textUI = target.GetComponent<UnityEngine.UI.Text>();
        if (textUI != null)
        {
            textUI.text = text;
        }
    }

    public static void ChangeLocalizationText(this Component target, string TextKey)
    {
        XJText localizationText = target.GetComponent<XJText>();
        // The catch takes any exception in the block, not only a failed int.Parse: null,
        // non-numeric or out-of-range keys and failures inside SetValue all clear the Text and
        // log.
        try
        {
            // "12" becomes key 12; "abc" throws and goes to the catch.
            int key = int.Parse(TextKey);

            if (localizationText != null)
            {
                localizationText.textKey = key;
                if (!localizationText.enabled)
                {
                    localizationText.enabled = true;
                }

                //插入数据
                localizationText.SetValue();
                if (!localizationText.gameObject.activeSelf)
                {
                    localizationText.gameObject.SetActive(true);
                }
            }
        }
        catch
        {
            /*处理key 不能转成int*/
            if (localizationText != null)
            {
                localizationText.enabled = false;
            }

            UnityEngine.UI.Text textUI = target.GetComponent<UnityEngine.UI.Text>();
            if (textUI != null)
            {
                textUI.text = string.Empty;
            }

            Debugx.LogError("目标的key值有问题,请配置本地化 当前key" + TextKey);
        }
    }

    /// <summary>
    /// Same steps as the string overload without parsing, so nothing is cleared or logged when no
    /// XJText is present.
    /// </summary>
    public static void ChangeLocalizationText(this Component target, int TextKey)
    {
        XJText localizationText = target.GetComponent<XJText>();

        if (localizationText != null)
        {
            localizationText.textKey = TextKey;
            if (!localizationText.enabled)
            {
                localizationText.enabled = true;
            }

            //插入数据
            localizationText.SetValue();
            if (!localizationText.gameObject.activeSelf)
            {
                localizationText.gameObject.SetActive(true);
            }
        }
    }


    public static void AddXJListener(this BaseView view, string eventName, EventHandler handler)
    {
        // The listener is registered on the shared XJEventManager singleton, not on the view.
        Singleton<XJEventManager>.Instance.AddListener(eventName, handler);
    }

    public static void RemoveXJListener(this BaseView view, string eventName, EventHandler handler)
    {
        Singleton<XJEventManager>.Instance.RemoveListener(eventName, handler);
    }

    public static void PushXJView(this BaseView view, BaseContext context)
    {
        // The context goes to the shared ContextManager singleton, whichever view calls this.
        Singleton<ContextManager>.Instance.Push(context);
    }

    /// <summary>
    /// 获得所有子节点以及该节点下子节点
    /// </summary>
    public static List<T> GetComponentsInChildrenExceptSelf<T>(this Transform transform)
    {
        // GetComponentsInChildren includes this object's own components and, by default, only
        // active ones; Remove then drops the first T on this object, so a second T on the same
        // object stays in the list.
        T[] array = transform.GetComponentsInChildren<T>();
        List<T> componentList = new List<T>();
        componentList.AddRange(array);
        componentList.Remove(transform.GetComponent<T>());//除去自己
        return componentList;
    }

    //Unity 将Vector3转为Vector2
    public static Vector2 ToVector2(this Vector3 vector3)
    {
        return new Vector2(vector3.x, vector3.y);
    }

    //Unity 将Vector2转为Vector3
    public static Vector3 ToVector3(this Vector2 vector2)
    {
        return new Vector3(vector2.x, vector2.y, 0);
    }

    //Unity Vector3   Z归零
    public static Vector3 ResetZ(this Vector3 vector3)
    {
        return new Vector3(vector3.x, vector3.y, 0);
    }

    //Unity  取x的绝对值
    public static Vector3 AbsX(this Vector3 vector3)
    {
        return new Vector3(Mathf.Abs(vector3.x), vector3.y, vector3.z);
    }

    //Unity  反转x
    public static Vector3 OverturnX(this Vector3 vector3)
    {
        return new Vector3(-vector3.x, vector3.y, vector3.z);
    }

    /// <summary>
    /// Destroys every child of trans (at the end of the frame, as Destroy does).
    /// </summary>
    public static void DestroyChildren(this Transform trans)
    {
        foreach (Transform child in trans)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    public static bool HasComponent<T>(this Transform trans)
    {
        // True when at least one component of type T sits on this object itself, not on its
        // children.
        return trans.GetComponents(typeof(T)).Length == 0 ? false : true;
    }
}
