/*
 * Destroys its effect object shortly before the first animation clip finishes.
 */
using UnityEngine;

/// <summary>
/// 特效动画快播完时自动销毁
/// </summary>
public class AutoDestroyEff : MonoBehaviour
{
    private Animator anim;
    private float length;   //第一个动画片段的时长
    private float time;

    private void Start()
    {
        anim = GetComponent<Animator>();
        length = anim.runtimeAnimatorController.animationClips[0].length;
    }

    private void FixedUpdate()
    {
        time += Time.deltaTime;
        // Fires at 90% of the clip, e.g. 0.9 s into a 1 s clip.
        if (time >= length - length * 0.1)
        {
            time = 0f;
            Destroy(gameObject);
        }
    }
}
