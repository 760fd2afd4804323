/*
 * Generic base for UI panels. On Awake it adds the paired presenter component to the same object,
 * then indexes the children of ViewObject by name prefix into button, text and image tables.
 * Buttons named with btn are wired to HandButton, which subclasses override to send string events
 * through OnSendMessage. Lookup helpers do nothing, or return null, when a name is missing.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ViewMono<Mediator> : MonoBehaviour where Mediator : MonoBehaviour
{
    /// <summary>
    /// Event callback: an event name plus an optional payload, null when omitted.
    /// </summary>
    public delegate void ViewDelegate(string v, object o = null);

    public ViewDelegate OnSendMessage;

    [SerializeField] protected GameObject ViewObject;

    protected Dictionary<string, Button> ButtonDict = new Dictionary<string, Button>();
    protected Dictionary<string, Text> TextDict = new Dictionary<string, Text>();
    protected Dictionary<string, Image> ImgDict = new Dictionary<string, Image>();


    protected virtual void Awake()
    {
        // The presenter is added before the tables exist, and InitPanel runs last so overrides can
        // use the filled tables.
        gameObject.AddComponent<Mediator>();
        InitButton();
        InitText();
        InitImg();
        InitPanel();
    }


    protected virtual void InitPanel()
    {
    }

    protected virtual void InitButton()
    {
        // Passing true also collects buttons under inactive objects, so hidden sub-windows get
        // wired too.
        var buttons = ViewObject.transform.GetComponentsInChildren<Button>(true);
        foreach (var btn in buttons)
        {
            if (btn.name.StartsWith("btn"))
            {
                // A duplicate name is only logged here; the Add below then throws
                // ArgumentException for it.
                if (ButtonDict.ContainsKey(btn.name))
                {
                    Debug.LogError(" Button has key:" + btn.name);
                }

                // Each listener captures its own button, so a click reports the object that was
                // pressed.
                var btnTemp = btn;
                btn.onClick.AddListener(() =>
                {
                    HandButton(btnTemp.gameObject);
                });
                ButtonDict.Add(btn.name, btn);
            }
        }
    }

    protected virtual Button GetButton(string key)
    {
        if (ButtonDict.ContainsKey(key))
        {
            var button = ButtonDict[key];
            return button;
        }

        return null;
    }

    protected virtual void InitText()
    {
        var texts = ViewObject.transform.GetComponentsInChildren<Text>(true);
        foreach (var txt in texts)
        {
            if (txt.name.StartsWith("txt"))
            {
                if (TextDict.ContainsKey(txt.name))
                {
                    Debug.LogError(" TextDict has key:" + txt.name);
                }

                TextDict.Add(txt.name, txt);
            }
        }
    }

    protected virtual void InitImg()
    {
        Image[] trans = ViewObject.transform.GetComponentsInChildren<Image>(true);
        foreach (var item in trans)
        {
            if (item.name.StartsWith("img"))
            {
                if (ImgDict.ContainsKey(item.name))
                {
                    Debug.LogError(" ImgDict has key:" + item.name);
                }

                ImgDict.Add(item.name, item);
            }
        }
    }

    //供子类覆写
    protected virtual void UpdateText(string key, object val)
    {
        // Unknown keys are skipped silently; val must not be null, because ToString is called on
        // it.
        if (TextDict.ContainsKey(key))
        {
            TextDict[key].text = val.ToString();
        }
    }

    protected virtual bool HandButton(GameObject btn)
    {
        // Returns false when a listener exists, so the subclass goes on to send the event; true
        // means nobody listens and the subclass stops.
        if (OnSendMessage != null)
        {
            return false;
        }

        return true;
    }

    protected virtual void SetButtonInteractable(string key, bool flag)
    {
        if (ButtonDict.ContainsKey(key))
        {
            var btn = ButtonDict[key];
            btn.interactable = flag;
        }
    }

    protected virtual void SetButtonActive(string key, bool flag)
    {
        if (ButtonDict.ContainsKey(key))
        {
            var btn = ButtonDict[key];
            btn.gameObject.SetActive(flag);
        }
    }

    protected virtual void SetImageState(string key, bool flag)
    {
        if (ImgDict.ContainsKey(key))
        {
            var img = ImgDict[key];
            img.gameObject.SetActive(flag);
        }
    }

    public virtual void ShowPanel()
    {
        // Checks activeSelf first, so repeated calls leave the object untouched.
        if (!ViewObject.activeSelf)
        {
            ViewObject.SetActive(true);
        }
    }

    public virtual void HidePanel()
    {
        if (ViewObject.activeSelf)
        {
            ViewObject.SetActive(false);
        }
    }

    protected virtual Image GetImage(string key)
    {
        if (ImgDict.ContainsKey(key))
        {
            var img = ImgDict[key];
            return img;
        }

        return null;
    }
}
