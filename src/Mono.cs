/*
 * Lets code without its own MonoBehaviour run per-frame callbacks through this component's Update.
 * A handler runs every frame from AddUpdateAction until RemoveUpdateAction is given the same
 * delegate.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 将Mono公开
/// </summary>
public class Mono : MonoBehaviour
{
    private void Start()
    {
        // Kept across scene loads, so registered updates keep running after a scene change.
        DontDestroyOnLoad(gameObject);
    }

    private event UnityAction UpdateAction;

    private void Update()
    {
        if (UpdateAction != null)
            UpdateAction();
    }

    /// <summary>
    /// 添加帧更新
    /// </summary>
    /// <param name="action"></param>
    public void AddUpdateAction(UnityAction action)
    {
        UpdateAction += action;
    }

    /// <summary>
    /// 移除帧更新
    /// </summary>
    /// <param name="action"></param>
    public void RemoveUpdateAction(UnityAction action)
    {
        UpdateAction -= action;
    }
}
