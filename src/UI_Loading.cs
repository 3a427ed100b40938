/*
 * Loading screen for an async scene load. The scene index is kept in a static field; onEnter reads
 * it and starts the load. Progress events update a percentage label and a slider, and the listener
 * is removed when the load callback fires.
 */
using MyFramwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Loading : BaseUI
{
    private Text text_bar;
    private Slider slider;
    private static int sceneIndex;
    public static void ShowOrHide(bool flag, int index)
    {
        // Must be stored before the panel opens, because onEnter reads it then.
        sceneIndex = index;
        ShowOrHide("UI_Loading", flag);
    }
    public static UI_Loading GetMe()
    {
        return (UI_Loading)getMe("UI_Loading");
    }
    public override bool onEnter()
    {
        text_bar = transform.Find("LoadText").GetComponent<Text>();
        slider = transform.Find("Slider").GetComponent<Slider>();
        EventManager.Getinstance().AddEventListener<float>("UpdateProgress", updateProgress);
        ScenesManager.Getinstance().LoadSceneAsyn(sceneIndex,()=> {
            Debug.Log("加载场景成功");
            EventManager.Getinstance().RemoveEventListener<float>("UpdateProgress", updateProgress);
        }); 
        return base.onEnter();
    }
    private void updateProgress(float value)
    {
        // A progress of 0.456 shows as "45.6%", while the slider takes the raw 0–1 value.
        text_bar.text = (value * 100).ToString("f1") + "%";
        slider.value = value;
    }
}
