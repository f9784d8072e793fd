using UnityEngine;

/// <summary>
/// Base dei menu: ogni menu sta su un GameObject con il suo nome
/// </summary>
public class MenuBase : ViewBase
{
    /// <summary>
    /// Nasconde questo menu e mostra quello indicato
    /// </summary>
    public void ActivateMenu(string menuName)
    {
        Hide();
        ShowMenu(menuName);
    }

    public static void ShowMenu(string menuName)
    {
        ((MenuBase)GameObject.Find(menuName).GetComponent(menuName)).Show();
    }
}
