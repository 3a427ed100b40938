/*
 * Runs callbacks when an Animator's animation finishes. The first listener on an Animator adds an
 * AnimatorOverCall component to its object, gives it the Animator's instance id and adds an
 * "OverCall" animation event at the end of each of the Animator's clips (the clips belong to that
 * Animator alone, so the events never pile up). Whenever a clip ends, the event reaches
 * HandleEvent with that id: the pending Action callbacks run once and are dropped, and the
 * Action<int,int> callbacks run with (layer 0, hash of the finished state) and stay until removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLENIX.Extend.AnimatorOverCall
{
    public class AnimatorOverCallMgr
    {
        public static readonly AnimatorOverCallMgr I = new AnimatorOverCallMgr();

        Dictionary<string, Animator> animators = new Dictionary<string, Animator>();
        Dictionary<string, Action> onceActions = new Dictionary<string, Action>();
        Dictionary<string, Action<int, int>> overCalls = new Dictionary<string, Action<int, int>>();

        /// <summary>
        /// The action runs once, when the animation just started on this animator ends.
        /// </summary>
        public void AddListener(Animator animator, Action action)
        {
            string id = Bind(animator);
            onceActions.TryGetValue(id, out Action old);
            onceActions[id] = old + action;
        }

        public void AddListener(Animator animator, Action<int, int> action)
        {
            string id = Bind(animator);
            overCalls.TryGetValue(id, out Action<int, int> old);
            overCalls[id] = old + action;
        }

        public void RemoveListener(Animator animator, Action<int, int> action)
        {
            string id = animator.GetInstanceID().ToString();
            if (overCalls.TryGetValue(id, out Action<int, int> old))
            {
                overCalls[id] = old - action;
            }
        }

        public void HandleEvent(string id)
        {
            if (id == null)
            {
                return;
            }
            if (onceActions.TryGetValue(id, out Action action))
            {
                // Removed before running, so an action that starts the next animation with a new
                // callback is not run again by this event.
                onceActions.Remove(id);
                action?.Invoke();
            }
            if (overCalls.TryGetValue(id, out Action<int, int> overCall) && overCall != null)
            {
                overCall(0, animators[id].GetCurrentAnimatorStateInfo(0).shortNameHash);
            }
        }

        public void RemoveHandleEvent(string id)
        {
            if (id == null)
            {
                return;
            }
            animators.Remove(id);
            onceActions.Remove(id);
            overCalls.Remove(id);
        }

        /// <summary>
        /// Makes sure the animator reports the end of its clips and returns its id.
        /// </summary>
        string Bind(Animator animator)
        {
            string id = animator.GetInstanceID().ToString();
            if (animator.GetComponent<AnimatorOverCall>() == null)
            {
                animator.gameObject.AddComponent<AnimatorOverCall>().SetInstanceID(id);
                foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
                {
                    AnimationEvent evt = new AnimationEvent();
                    evt.functionName = "OverCall";
                    evt.time = clip.length;
                    clip.AddEvent(evt);
                }
            }
            animators[id] = animator;
            return id;
        }
    }
}
