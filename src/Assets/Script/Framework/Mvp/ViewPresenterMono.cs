/*
 * Base for screen presenters. On Start it takes the View component on its own GameObject. Through
 * InitPanel it then subscribes Execute to that view's OnSendMessage, so every view event reaches
 * the subclass's Execute override.
 */
using UnityEngine;

public class ViewPresenterMono<Mediator, View> : SingleMono<Mediator>
        where Mediator : MonoBehaviour
        where View : ViewMono<Mediator>
{
    protected View ViewComponent;//自己管理的View

    protected virtual void Start()
    {
        ViewComponent = GetComponent<View>();//获取视图组件.获取自己
        InitPanel();
    }


    public ViewPresenterMono()
    {

    }

    protected virtual void Execute(string eventName,object o)
    {

    }


    protected virtual void InitPanel()
    {
        // An override of InitPanel must call base, or its Execute never receives view events.
        ViewComponent.OnSendMessage += Execute;//视图指令如何处理?
    }

    protected virtual void ClearPanel()
    {

    }


    public virtual void ShowPanel()
    {
        ViewComponent.ShowPanel();

    }

    public virtual void HidePanel()
    {

        ViewComponent.HidePanel();

    }

    public virtual void ShowTipMessage(string message)
    {
        SingleMono<TipViewPresenter>.Instance.UpdateTipMessage(message);
    }



}
