/*
 * Shows modal messages: small ones with one or two buttons, and large ones with text and an image.
 * It fills children of prebuilt containers found by index, fades a cover image in behind them, and
 * fades it out again when a panel closes. The object deactivates itself in Awake, and each Show
 * method reactivates it first, since Unity can't start the fade coroutine on an inactive object.
 * Each Show stops running coroutines before fading in, so a new fade never competes with one still
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class MessageController : MonoBehaviour
{
    [SerializeField]
    private GameObject smallMessageContainer;
    [SerializeField]
    private GameObject largeMessageContainer;
    [SerializeField]
    private Image coverImage;

    public static MessageController Instance;
    [SerializeField]
    private Message notEnoughCredits;
    [SerializeField]
    private Message notEnoughLevel;

    [SerializeField]
    private GameObject endPanel;

    private void Awake()
    {
        // Instance is set before the object hides itself, so callers can reach it while it is
        // inactive.
        Instance = this;
        gameObject.SetActive(false);
    }

    public void ShowSmallMessage(Message message, UnityAction affirmativeAction)
    {
        gameObject.SetActive(true);

        // Lookups with includeInactive true follow hierarchy order, so these indexes depend on the
        // order of children in the container; reordering them rebinds each field.
        TMP_Text title = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[0];
        TMP_Text costText = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[1];
        TMP_Text rewardAmountText = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[2];
        TMP_Text text = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[3];
        TMP_Text affirmativeText = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[5];
        TMP_Text negativeText = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[4];
        Image mainSprite = smallMessageContainer.GetComponentsInChildren<Image>(true)[2];
        Image costSprite = smallMessageContainer.GetComponentsInChildren<Image>(true)[3];
        Image rewardSprite = smallMessageContainer.GetComponentsInChildren<Image>(true)[4];
        mainSprite.preserveAspect = true;
        // Button 1 takes the confirm callback. Button 0, named negativeButton, is only
        // repositioned here; this class sets no click handlers on it.
        Button affirmativeButton = smallMessageContainer.GetComponentsInChildren<Button>(true)[1];
        affirmativeButton.gameObject.SetActive(true);
        RectTransform negativeButton = smallMessageContainer.GetComponentsInChildren<Button>(true)[0].GetComponent<RectTransform>();

        negativeButton.SetPivot(PivotPresets.BottomLeft);
        // Moves the button to the left, 80 units in, keeping its y. ShowNoOptionSmallMessage
        // centres it, so each small message sets the layout it needs.
        negativeButton.SetAnchor(AnchorPresets.BottomLeft, 80, negativeButton.anchoredPosition.y);

        title.text = TranslationController.Translation(message.Title);
        text.text = TranslationController.Translation(message.Text);
        costText.text = message.Cost.ToString();
        rewardAmountText.text = message.RewardText;
        mainSprite.sprite = message.Sprite;
        costSprite.sprite = message.CostSprite;
        rewardSprite.sprite = message.RewardSprite;
        affirmativeText.text = TranslationController.Translation(message.AffirmativeButtonText);
        negativeText.text = TranslationController.Translation(message.NegativeButtonText);

        // Listeners are cleared first so an earlier message's callback can't fire again. On click
        // the callback runs, then the panel closes and the click sound plays.
        affirmativeButton.onClick.RemoveAllListeners();
        affirmativeButton.onClick.AddListener(affirmativeAction);
        affirmativeButton.onClick.AddListener(()=>{ClosePanel(smallMessageContainer);});
        affirmativeButton.onClick.AddListener(() =>{SoundController.PlaySFX("Click");});

        StopAllCoroutines();
        PanelController.OpenPanel(smallMessageContainer);
        FadeIn();

    }

    public void ShowNoOptionSmallMessage(Message message)
    {
        gameObject.SetActive(true);

        TMP_Text title = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[0];
        TMP_Text costText = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[1];
        TMP_Text rewardAmountText = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[2];
        TMP_Text text = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[3];
        // Index 4 is the text named negativeText in ShowSmallMessage, so with the confirm button
        // hidden, the single remaining button reads CONTINUE.
        TMP_Text affirmativeText = smallMessageContainer.GetComponentsInChildren<TMP_Text>(true)[4];
        Image mainSprite = smallMessageContainer.GetComponentsInChildren<Image>(true)[2];
        Image costSprite = smallMessageContainer.GetComponentsInChildren<Image>(true)[3];
        Image rewardSprite = smallMessageContainer.GetComponentsInChildren<Image>(true)[4];
        mainSprite.preserveAspect = true;
        Button affirmativeButton = smallMessageContainer.GetComponentsInChildren<Button>(true)[1];
        affirmativeButton.gameObject.SetActive(false);

        RectTransform negativeButton = smallMessageContainer.GetComponentsInChildren<Button>(true)[0].GetComponent<RectTransform>();
        negativeButton.SetPivot(PivotPresets.BottomCenter);
        negativeButton.SetAnchor(AnchorPresets.BottomCenter, 0, negativeButton.anchoredPosition.y);

        title.text = TranslationController.Translation(message.Title);
        text.text = TranslationController.Translation(message.Text);
        costText.text = message.Cost.ToString();
        rewardAmountText.text = message.RewardText;
        mainSprite.sprite = message.Sprite;
        costSprite.sprite = message.CostSprite;
        rewardSprite.sprite = message.RewardSprite;
        affirmativeText.text = TranslationController.Translation("CONTINUE");

        StopAllCoroutines();
        PanelController.OpenPanel(smallMessageContainer);
        FadeIn();
    }

    public void ShowLargeMessage(Message message)
    {
        gameObject.SetActive(true);

        TMP_Text title = largeMessageContainer.GetComponentsInChildren<TMP_Text>(true)[0];
        TMP_Text text = largeMessageContainer.GetComponentsInChildren<TMP_Text>(true)[1];
        Image mainSprite = largeMessageContainer.GetComponentsInChildren<Image>(true)[2];

        title.text = TranslationController.Translation(message.Title);
        text.text = TranslationController.Translation(message.Text);
        mainSprite.sprite = message.Sprite;
        mainSprite.preserveAspect = true;

        StopAllCoroutines();
        PanelController.OpenPanel(largeMessageContainer);
        FadeIn();
    }

    public void ClosePanel(GameObject gameObject)
    {
        PanelController.ClosePanel(gameObject);
        FadeOut();
    }

    /// <summary>
    /// Starts with t at 0, so the first frame leaves alpha unchanged. Each frame then moves alpha a
    /// growing fraction toward target. Because Mathf.Lerp clamps t, alpha equals target exactly
    /// once t reaches 1, after about 0.5 seconds of frames.
    /// </summary>
    public IEnumerator FadeImage(float target, float delay)
    {
        if(delay > 0)
            yield return new WaitForSeconds(delay);

        coverImage.gameObject.SetActive(true);
        float t = 0;
        float alpha = coverImage.color.a;

        while(alpha != target)
        {
            alpha = Mathf.Lerp(alpha, target, t);
            coverImage.color = new Color(coverImage.color.r, coverImage.color.g, coverImage.color.b, alpha);
            t += Time.deltaTime / 0.5f;

            yield return null;
        }

        // The cover is hidden only after fading out; after fading in to 0.78 it stays shown behind
        // the message.
        if(target == 0)
            coverImage.gameObject.SetActive(false);
    }

    public void ShowMessageNotEnoughResources(bool credits)
    {
        // True shows the credits shortage message and false the level shortage one, which is the
        // call BuyBuilding makes.
        if (credits)
            ShowLargeMessage(notEnoughCredits);
        else
            ShowLargeMessage(notEnoughLevel);
    }

    public void FadeIn()
    {
        // 0.78 is the cover's alpha while a message is open.
        StartCoroutine(FadeImage(0.78f, 0));
    }

    public void FadeOut()
    {
        StartCoroutine(FadeImage(0, 0));
    }

    public void ShowEnding()
    {
        endPanel.gameObject.SetActive(true);
    }

}
