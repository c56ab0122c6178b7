using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds a click sound to every child button, including inactive ones.
/// </summary>
public class ButtonClicker : MonoBehaviour
{
    /// <summary>
    /// Runs when the object wakes, so a played game has the click sounds too.
    /// </summary>
    void Awake()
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
