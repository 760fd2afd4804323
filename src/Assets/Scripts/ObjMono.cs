/*
 * Base for scene objects driven by a presenter. Awake records the GameObject, adds a Mediator
 * component to it, then calls InitObj. Subclasses that call InitButton route each child Button
 * named with the "btn" prefix into HandButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjMono<Mediator> : MonoBehaviour where Mediator : MonoBehaviour
{
    public delegate void ViewDelegate(string v, object o = null);

    [HideInInspector]
    protected GameObject ViewObject;

    public ViewDelegate OnSendMessage;

    protected virtual void Awake()
    {
        ViewObject = gameObject;
        gameObject.AddComponent<Mediator>();
        InitObj();
    }

    protected virtual void InitObj()
    {
    }

    protected virtual void InitButton()
    {
        var btns = ViewObject.transform.GetComponentsInChildren<Button>();
        foreach (var btn in btns)
        {
            if (btn.name.StartsWith("btn"))
            {
                var temp = btn; //必要 否则会点击不到特定的Button上去 留意一下
                btn.onClick.AddListener(()=> HandButton(temp.gameObject));
            }
        }
    }

    protected virtual bool HandButton(GameObject btn)
    {
        // Returning true when no listener is attached tells overrides to stop before they invoke
        // OnSendMessage.
        if(OnSendMessage == null) return true;
        return false;
    }

    public virtual void ShowObj()
    {
        if(!this.ViewObject.activeSelf) this.ViewObject.SetActive(true);
    }

    public virtual void HideObj()
    {
        if (this.ViewObject.activeSelf) this.ViewObject.SetActive(false);
    }
}
