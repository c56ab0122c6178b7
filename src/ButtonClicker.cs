using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds a click sound to every child button, including inactive ones.
/// </summary>
public class ButtonClicker : MonoBehaviour
{
    /// <summary>
    /// OnValidate runs in the editor; runtime listeners added here do not persist, so sounds depend
    /// on it having run.
    /// </summary>
    void OnValidate()
    {
        AddClicks();
    }
    private void AddClicks()
    {
        var buttons = GetComponentsInChildren<Button>(true);
        foreach (Button button in buttons)
        {
            button.onClick.AddListener(() => SoundController.PlaySFX("Click"));
        }
    }

    /// <summary>
    /// Translates the scene once this object starts.
    /// </summary>
    private void Start()
    {
        TranslationController.TranslateScene();
    }
}
