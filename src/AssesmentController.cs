/*
 * Ranks a player's role points to find the three highest-scoring roles, then shows their
 * personalities on three shared result buttons, on a profile list row and in a detail panel.
 * ShowResults and CreateListButton run the same single-pass top-three ranking and map each ranked
 * role to its Role_Personality, with slot 0 as the top score. FillButton sets a button's icon and
 * translated name and wires its click to ShowRolePersonality, which fills the detail panel. Every
 * list row refills the same three buttons, so they show whichever assessment was filled last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
public class AssesmentController : MonoBehaviour
{
    [SerializeField]
    private Role_Personality[] role_Personalities;
    [SerializeField]
    private Button[] buttons;
    [SerializeField]
    private Image rolePersonalityImage;
    [SerializeField]
    private TMP_Text rolePersonalityTitle;
    [SerializeField]
    private TMP_Text rolePersonalityText;

    private AssesmentProfile[] assesmentProfiles;
    public AssesmentProfile[] AssesmentProfiles
    {
        get { return assesmentProfiles; }
    }

    public static AssesmentController Instance;
    /// <summary>
    /// Top three personalities from the latest fill; index 0 holds the top-ranked role, 2 the
    /// third.
    /// </summary>
    private Role_Personality[] firstPersonalities = new Role_Personality[3];
    /// <summary>
    /// The role listener each result button holds, replaced on every fill.
    /// </summary>
    private Dictionary<Button, UnityAction> roleListeners = new Dictionary<Button, UnityAction>();

    public void ShowResults(PlayerAssessment playerAssessment)
    {
        // All slots start at NO_DATA, and the comparisons read that key's score, so it sets the
        // bar a role must reach to enter an empty slot.
        RolePoint minRolePoint = RolePoint.NO_DATA;
        RolePoint middleRolePoint = RolePoint.NO_DATA;
        RolePoint maxRolePoint = RolePoint.NO_DATA;

        // Single pass: a value that beats a slot takes it and moves the slots below it down one.
        // Example: points 5, 3, 7 in that order end as 7, 5, 3.
        foreach (RolePoint rolePoint in playerAssessment.PlayerRolePoints.Keys)
        {
            // Ties pass because of >=, so among equal scores the key met later ranks higher. After
            // the loop minRolePoint holds the top score, middleRolePoint the second and
            // maxRolePoint the third.
            if ( playerAssessment.PlayerRolePoints[rolePoint] >= playerAssessment.PlayerRolePoints[minRolePoint])
            {
                maxRolePoint = middleRolePoint;
                middleRolePoint = minRolePoint;
                minRolePoint = rolePoint;
            }
            else if (playerAssessment.PlayerRolePoints[rolePoint] >= playerAssessment.PlayerRolePoints[middleRolePoint])
            {
                maxRolePoint = middleRolePoint;
                middleRolePoint = rolePoint;
            }
            else if (playerAssessment.PlayerRolePoints[rolePoint] >= playerAssessment.PlayerRolePoints[maxRolePoint])
                maxRolePoint = rolePoint;
        }

        // Each personality whose rolePoint sits in a slot fills that slot's button; a slot with no
        // match keeps its button's previous contents, and a later match for the same rolePoint
        // overwrites an earlier one.
        for (int i = 0; i < role_Personalities.Length; i++)
        {
            if (role_Personalities[i].rolePoint == minRolePoint)
            {
                firstPersonalities[0] = role_Personalities[i];
                FillButton(buttons[0], firstPersonalities[0]);
            }
            else if (role_Personalities[i].rolePoint == middleRolePoint)
            {
                firstPersonalities[1] = role_Personalities[i];
                FillButton(buttons[1], firstPersonalities[1]);
            }
            else if (role_Personalities[i].rolePoint == maxRolePoint)
            {
                firstPersonalities[2] = role_Personalities[i];
                FillButton(buttons[2], firstPersonalities[2]);
            }
            // Rebuilds this panel's layout right away so sizes fit the new texts in the same
            // frame.
            LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());
        }
    }
    public void CreateListButton(PlayerAssessment playerAssessment, GameObject listButton)
    {
        // GetComponentsInChildren lists the row's own Image first when it has one; indexes 1 to 3
        // take the next three in hierarchy order for the three ranked roles.
        Image image1 = listButton.GetComponentsInChildren<Image>()[1];
        Image image2 = listButton.GetComponentsInChildren<Image>()[2];
        Image image3 = listButton.GetComponentsInChildren<Image>()[3];
        
        RolePoint minRolePoint = RolePoint.NO_DATA;
        RolePoint middleRolePoint = RolePoint.NO_DATA;
        RolePoint maxRolePoint = RolePoint.NO_DATA;

        // Same ranking as ShowResults: minRolePoint ends as the top score.
        foreach (RolePoint rolePoint in playerAssessment.PlayerRolePoints.Keys)
        {
            if ( playerAssessment.PlayerRolePoints[rolePoint] >= playerAssessment.PlayerRolePoints[minRolePoint])
            {
                maxRolePoint = middleRolePoint;
                middleRolePoint = minRolePoint;
                minRolePoint = rolePoint;
            }
            else if (playerAssessment.PlayerRolePoints[rolePoint] >= playerAssessment.PlayerRolePoints[middleRolePoint])
            {
                maxRolePoint = middleRolePoint;
                middleRolePoint = rolePoint;
            }
            else if (playerAssessment.PlayerRolePoints[rolePoint] >= playerAssessment.PlayerRolePoints[maxRolePoint])
                maxRolePoint = rolePoint;
        }

        for (int i = 0; i < role_Personalities.Length; i++)
        {
            if (role_Personalities[i].rolePoint == minRolePoint)
            {
                firstPersonalities[0] = role_Personalities[i];
                image1.sprite = firstPersonalities[0].Sprite;
                image1.preserveAspect = true;
                // Each list entry refills the same shared buttons, replacing their role listener.
                FillButton(buttons[0], firstPersonalities[0]);
            }
            else if (role_Personalities[i].rolePoint == middleRolePoint)
            {
                firstPersonalities[1] = role_Personalities[i];
                image2.sprite = firstPersonalities[1].Sprite;
                image2.preserveAspect = true;
                FillButton(buttons[1], firstPersonalities[1]);
            }
            else if (role_Personalities[i].rolePoint == maxRolePoint)
            {
                firstPersonalities[2] = role_Personalities[i];
                image3.sprite = firstPersonalities[2].Sprite;
                image3.preserveAspect = true;
                FillButton(buttons[2], firstPersonalities[2]);
            }
        }
    }
    private void FillButton(Button button, Role_Personality role_Personality)
    {
        // Index 1 skips the first Image found, which is the button's own when it has one, and
        // takes the icon below it.
        Image image = button.GetComponentsInChildren<Image>()[1];
        TMP_Text text = button.GetComponentInChildren<TMP_Text>();

        image.sprite = role_Personality.Sprite;
        image.preserveAspect = true;
        text.text = TranslationController.Translation(role_Personality.Name);
        // The previous fill's listener is removed, so one click opens only this role; other
        // listeners, such as the click sound, stay.
        if (roleListeners.TryGetValue(button, out UnityAction previousListener))
            button.onClick.RemoveListener(previousListener);
        // The lambda is stored so the next fill can hand this exact delegate to RemoveListener; it
        // captures this role_Personality.
        roleListeners[button] = () => ShowRolePersonality(role_Personality);
        button.onClick.AddListener(roleListeners[button]);
    }
    public void ShowRolePersonality(Role_Personality role_Personality)
    {
        rolePersonalityImage.sprite = role_Personality.Sprite;
        rolePersonalityTitle.text = TranslationController.Translation(role_Personality.Name);
        rolePersonalityText.text = TranslationController.Translation(role_Personality.Text);
        // Rebuilds the title's parent layout so the detail panel resizes to the new texts at once.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rolePersonalityTitle.transform.parent.GetComponent<RectTransform>());
    }
}
