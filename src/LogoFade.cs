using DG.Tweening;
using UnityEngine;

public class LogoFade : MonoBehaviour
{
    /// <summary>
    /// Static so it survives scene reloads: the logo fades once a run, and later visits to the menu
    /// remove it at once.
    /// </summary>
    private static bool faded;

    private void Start()
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();

        if (!faded)
        {
            faded = true;
            Sequence sequence = DOTween.Sequence();
            // Fades in over one second, then out over two, and removes the logo when the fade-out
            // ends.
            sequence.Append(canvasGroup.DOFade(1f, 1)).Append(
                canvasGroup.DOFade(0f, 2).OnComplete(() => { Destroy(gameObject); }));

            sequence.Play();
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
