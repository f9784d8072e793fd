using UnityEngine;

/// <summary>
/// Base delle viste: una finestra disegnata in OnGUI tramite DrawContent mentre e' visibile
/// </summary>
public class ViewBase : MonoBehaviour
{
    public eMenuWindowState WindowState = eMenuWindowState.Hidden;

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    void OnGUI()
    {
        if (WindowState == eMenuWindowState.Active)
        {
            GUI.skin = Master.ActiveGuiSet.Skin;
            DrawContent(Screen.width, Screen.height);
        }
    }

    protected virtual void DrawContent(float ContentWidth, float ContentHeight)
    {
    }

    public void Show()
    {
        Show(true);
    }

    /// <summary>
    /// Mostra la vista; con raiseEvents false senza OnShow
    /// </summary>
    public void Show(bool raiseEvents)
    {
        enabled = true;
        WindowState = eMenuWindowState.Active;
        if (raiseEvents)
        {
            OnShow();
        }
    }

    public void Hide()
    {
        Hide(true);
    }

    /// <summary>
    /// Nasconde la vista; con raiseEvents false senza OnHide
    /// </summary>
    public void Hide(bool raiseEvents)
    {
        WindowState = eMenuWindowState.Hidden;
        if (raiseEvents)
        {
            OnHide();
        }
        OnHideCompleted();
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnHide()
    {
    }

    protected virtual void OnHideCompleted()
    {
        enabled = false;
    }
}
