/*
 * Loads scenes either directly or in a coroutine that reports smoothed progress as float
 * "UpdateProgress" events on the EventManager. After the new scene has activated, the coroutine
 * calls the caller's callback. Listeners must therefore register with AddEventListener<float>.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
namespace MyFramwork
{
    public class ScenesManager : BaseManager<ScenesManager>
    {
        public void LoadScene(string name,UnityAction action)
        {
            // Unity performs this load on the next frame, so the callback runs before the new
            // scene is active.
            SceneManager.LoadScene(name);
            action.Invoke();
        }
        public void LoadSceneAsyn(string name, UnityAction action)
        {
            StartCoroutine(IELoadSceneAsyn(name, action));
        }
        IEnumerator IELoadSceneAsyn(string name, UnityAction action)
        {
            float disProgress = 0;
            float currentProgress = 0;
            AsyncOperation Ao = SceneManager.LoadSceneAsync(name);
            // While activation is held back, Unity reports progress only up to 0.9 until
            // activation is allowed.
            Ao.allowSceneActivation = false;
            while (currentProgress < 0.5f)
            {
                currentProgress = Ao.progress;
                // Catches the displayed value up in steps of 0.005 without yielding, so all these
                // events fire in one frame; a reading of 0.6 fires 120 events.
                while (disProgress < currentProgress)
                {
                    disProgress += 0.005f;
                    EventManager.Getinstance().InvokeEvent("UpdateProgress", disProgress);
                }
                yield return currentProgress;
            }
            // Then advances 0.001 per frame regardless of real progress, which takes about 500
            // frames to go from 0.5 to 1.
            while (disProgress < 1)
            {
                disProgress += 0.001f;
                EventManager.Getinstance().InvokeEvent("UpdateProgress", disProgress);
                yield return disProgress;
            }
            while (!Ao.isDone)
            {
                EventManager.Getinstance().InvokeEvent("UpdateProgress", 1f);
                // This is always true here, because the previous loop ends only once disProgress
                // reaches 1.
                if (disProgress >= 0.9f)
                {
                    Ao.allowSceneActivation = true;
                }
                yield return Ao.progress;

            }
            action.Invoke();
        }
        public void LoadSceneAsyn(int id, UnityAction action)
        {
            StartCoroutine(IELoadSceneAsyn(id, action));
        }
        IEnumerator IELoadSceneAsyn(int id, UnityAction action)
        {
            float disProgress = 0;
            float currentProgress = 0;
            AsyncOperation Ao = SceneManager.LoadSceneAsync(id);
            Ao.allowSceneActivation = false;
            while (currentProgress < 0.5f)
            {
                currentProgress = Ao.progress;
                while (disProgress < currentProgress)
                {
                    disProgress += 0.005f;
                    EventManager.Getinstance().InvokeEvent("UpdateProgress", disProgress);
                }
                yield return currentProgress;
            }
            while (disProgress < 1)
            {
                // This id overload steps 0.05 per frame, so the same stretch takes about ten
                // frames.
                disProgress += 0.05f;
                EventManager.Getinstance().InvokeEvent("UpdateProgress", disProgress);
                yield return disProgress;
            }
            while (!Ao.isDone)
            {
                EventManager.Getinstance().InvokeEvent("UpdateProgress", 1f);
                if (disProgress >= 0.9f)
                {
                    Ao.allowSceneActivation = true;
                }
                yield return Ao.progress;

            }
            action.Invoke();

        }
    }
}
