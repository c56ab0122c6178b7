/*
 * Shows the player's money, level and level progress bar, refreshing on each money change. It
 * plays a grow-and-fade of a star graphic when CreditsEarned reports a level change.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerCanvas : MonoBehaviour, Initilisable
{
    private TMP_Text moneyText;
    private TMP_Text levelText;

    [SerializeField]
    private Image expFillImage;

    public static PlayerCanvas Instance;

    [SerializeField]
    private CanvasGroup starCanvasGroup;

    void Start()
    {
        // Both handlers hang on MoneyChanged, because adding money is what raises lifetime
        // credits. Initialize must run first, since it assigns the texts used here.
        Player.Instance.MoneyChanged += ShowMoney;
        Player.Instance.MoneyChanged += ShowExpirience;
        ShowMoney();
        ShowExpirience();
    }

    public void ShowMoney()
    {
        moneyText.text = Player.Instance.Money.ToString();
    }

    public void ShowExpirience()
    {
        // ExpBarPercent recalculates the level, which can start the star fade itself.
        expFillImage.fillAmount = Player.Instance.creditsEarned.ExpBarPercent();
        levelText.text = Player.Instance.creditsEarned.level.ToString();
    }

    public void LoadToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void Initialize()
    {
        Instance = this;

        moneyText = GetComponentsInChildren<TMP_Text>(true)[0];
        levelText = GetComponentsInChildren<TMP_Text>(true)[1];
    }

    public void StartFade()
    {
        StartCoroutine(FadeScale());
    }

    private IEnumerator FadeScale()
    {
        // Lerp toward 0 only approaches it, so the loop ends once the alpha is small.
        while(starCanvasGroup.alpha > 0.01f)
        {
            starCanvasGroup.transform.localScale = Vector2.Lerp(starCanvasGroup.transform.localScale, new Vector2(2, 2), Time.deltaTime);
            // Alpha shrinks by a factor of 1 - deltaTime / 3 per frame; at 60 fps it takes about
            // 826 frames, roughly 14 seconds, to fall from 1 to 0.01.
            starCanvasGroup.alpha = Mathf.Lerp(starCanvasGroup.alpha, 0, Time.deltaTime / 3);

            yield return null;
        }

        // Resets the star so the next level change plays from the start.
        starCanvasGroup.alpha = 1f;
        starCanvasGroup.transform.localScale = new Vector2(1,1);
    }
}
