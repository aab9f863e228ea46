/*
 * Base view whose one-time setup, after the base InitOnce, gives each Button under the view's
 * transform an extra click listener that plays the UI click tone.
 */
using System.Collections.Generic;
using UnityEngine;
using ZendaRa;


using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class MyView : ZendaRa.BaseView
{

    public UnityEvent events;

    public Dictionary<String, String> ComponentsPaths = new Dictionary<String, String>();

    public List<string> buttonPathList = new List<string>();
    public List<string> imagePathList = new List<string>();
    public List<string> textPathList = new List<string>();

    public List<Button> buttons = new List<Button>();
    public List<string> functionNames = new List<string>();
    public List<UnityAction> viewActions = new List<UnityAction>();

    public void TextEvent()
    {
        Debug.Log("TextEvent");
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        UIClickRegister();
    }

    public void UIClickRegister()
    {
        // GetComponentsInChildren skips inactive objects by default, so buttons that are inactive
        // at InitOnce get no sound; listeners are added rather than replaced, so calling this
        // twice plays the tone twice.
        Button[] btns = transform.GetComponentsInChildren<Button>();
        for (int i = 0; i < btns.Length; i++)
        {
            Button btn = btns[i];
            btn.onClick.AddListener(() =>
            {
                AudioManager.Instance.PlayTone("UI_Click");
            });
        }
    }
}
