/*
 * Builds the list of saved assessment profiles: one row per entry in
 * Player.Instance.AssesmentProfiles, showing the player name and top three role icons, with a
 * button that opens and fills the results panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class AssesmentProfilesList : MonoBehaviour
{
    [SerializeField]
    private Transform listParent;
    [SerializeField]
    private GameObject listPrefab;
    [SerializeField]
    private AssesmentController assesmentController;

    private Queue<GameObject> profilesToDestroy = new Queue<GameObject>();

    public void ShowAssesmentProfiles()
    {
        // Rows from the previous call are destroyed first, so showing the list again does not
        // duplicate them.
        while(profilesToDestroy.Count > 0)
        {
            Destroy(profilesToDestroy.Dequeue());
        }
        // With no saved profiles the list is left empty.
        if (Player.Instance.AssesmentProfiles != null)
        {
            for (int i = 0; i < Player.Instance.AssesmentProfiles.Length; i++)
            {
                var profileInList = Instantiate(listPrefab, listParent);
                var playerName = profileInList.GetComponentInChildren<TMP_Text>();
                var button = profileInList.GetComponentInChildren<Button>();

                playerName.text = Player.Instance.AssesmentProfiles[i].PlayerData.Name;

                PlayerAssessment playerAssessment = new PlayerAssessment(Player.Instance.AssesmentProfiles[i].AssesmentResults);

                // Listeners run in order: the panel is activated, then filled with this row's
                // captured assessment.
                button.onClick.AddListener(() => assesmentController.gameObject.SetActive(true));
                button.onClick.AddListener(() => assesmentController.ShowResults(playerAssessment));
                assesmentController.CreateListButton(playerAssessment, profileInList);

                profilesToDestroy.Enqueue(profileInList);
         }
        }
    }
}
