/*
 * Presenter base that, on Start, takes the View component from the same GameObject and subscribes
 * Execute to the view's OnSendMessage, so subclass overrides of Execute receive the view's events.
 */
using UnityEngine;

public class ObjPresenterMono<Mediator,View> : SingleMono<Mediator>  where Mediator : MonoBehaviour where View:ObjMono<Mediator>
{
    protected View ViewComponent;
    protected virtual void Start()
    {
        ViewComponent = GetComponent<View>();
        InitObj();
    }
    
    protected virtual void Execute(string eventName,object o)
    {
        
    }
    /// <summary>
    /// Overrides must call base, or the view's events stop reaching Execute.
    /// </summary>
    protected virtual void InitObj()
    {
        ViewComponent.OnSendMessage += Execute;
    }

    protected virtual void ClearObj()
    {
        
    }

    /// <summary>
    /// ViewComponent is null until Start has run, so calling ShowObj or HideObj before that throws.
    /// </summary>
    public virtual void ShowObj()
    {
        ViewComponent.ShowObj();
    }
    
    public virtual void HideObj()
    {
        ViewComponent.HideObj();
    }
}
