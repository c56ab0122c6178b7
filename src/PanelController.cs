using UnityEngine;

/// <summary>
/// Shows and hides panels.
/// </summary>
public static class PanelController
{
    public static void OpenPanel(GameObject panel)
    {
        panel.SetActive(true);
    }

    public static void ClosePanel(GameObject panel)
    {
        panel.SetActive(false);
    }
}
