/*
 * Adds Animator extension methods that start a state, set a trigger or set a bool, and that hand a
 * completion callback to AnimatorOverCallMgr.I. Two helpers also add or remove an (int,int)
 * callback directly. An AnimatorOverCall component forwards OverCall to
 * AnimatorOverCallMgr.I.HandleEvent under the id given by SetInstanceID, and it removes that id
 * when destroyed.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace RENLENIX.Extend.AnimatorOverCall
{
    public static class AnimatorExtend
    {
        public static void Play(this Animator animator, string name,System.Action action, int layer = 0)
        {
            // When the layer lacks the state, nothing plays and no callback is registered; only an
            // error naming the state is logged.
            if(animator.HasState(layer, Animator.StringToHash(name)))
            {
                animator.Play(name, layer);
                AnimatorOverCallMgr.I.AddListener(animator, action);
            }
            else
            {
                Debug.LogError("没有：" + name + "State");
            }
        }
        public static void SetTrigger(this Animator animator, string name, System.Action action, int layer = 0)
        {
            // The trigger is set only when the animator has a parameter of that name.
            if (Array.Exists(animator.parameters, p => p.name == name))
            {
                animator.SetTrigger(name);
                AnimatorOverCallMgr.I.AddListener(animator, action);
            }
            else
            {
                Debug.LogError("没有：" + name + "Parameter");
            }
        }
        public static void SetBool(this Animator animator,string name, bool isOn, System.Action action,int layer = 0)
        {
            if (Array.Exists(animator.parameters, p => p.name == name))
            {
                animator.SetBool(name, isOn);
                AnimatorOverCallMgr.I.AddListener(animator, action);
            }
            else
            {
                Debug.LogError("没有：" + name + "Parameter");
            }
        }
        public static void AddOverCall(this Animator animator,Action<int,int> action)
        {
            AnimatorOverCallMgr.I.AddListener(animator, action);
        }
        public static void RemoveOverCall(this Animator animator, Action<int, int> action)
        {
            AnimatorOverCallMgr.I.RemoveListener(animator, action);
        }
        
    }

    [DisallowMultipleComponent]
    class AnimatorOverCall : MonoBehaviour
    {
        /// <summary>
        /// Stays null until SetInstanceID is called, so an OverCall made before that passes null to
        /// HandleEvent.
        /// </summary>
        string instanceID;
        internal void SetInstanceID(string id)
        {
            this.instanceID = id;
        }

        //动画事件调用的方法
        public void OverCall()
        {
            AnimatorOverCallMgr.I.HandleEvent(instanceID);
        }
        void OnDestroy()
        {
            AnimatorOverCallMgr.I.RemoveHandleEvent(instanceID);
        }
    }
}
