/*
 * Runs the first-play tutorial as a sequence of panels. For a returning player, Start destroys the
 * tutorial canvas at once. Otherwise it translates and lays out every panel, yields once, hides
 * them all and opens the first. The Set and Select methods close the current panel and hook
 * NextPanel onto a game event, such as a slot click, a building purchase or the end of a task, so
 * the tutorial waits for the player. Each has a matching Remove method that unhooks it.
 * EndTutorial records completion, saves and destroys the canvas.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour
{
    [SerializeField]
    List<GameObject> tutorialPanels = new List<GameObject>();
    /// <summary>
    /// Position of the open panel in tutorialPanels; only NextPanel changes it.
    /// </summary>
    int index = 0;

    [SerializeField]
    GameObject taskParent;

    [SerializeField]
    Sprite[] mentorSprites;
    [SerializeField]
    Image mentorImage;

    private void Start()
    {
        StartTutorial();
    }

    public void NextPanel()
    {
        // With five panels, index stops at 4; later triggers leave the last panel open and change
        // nothing.
        if(index < tutorialPanels.Count - 1)
        {
            RandomizeMentorSprite();
            PanelController.ClosePanel(tutorialPanels[index]);
            index++;
            PanelController.OpenPanel(tutorialPanels[index]);
            mentorImage.gameObject.SetActive(true);
        }
    }

    public void EndTutorial()
    {
        Player.Instance.TutorialFinished();
        Timer.saveTimer = true;
        // The save runs after TutorialFinished, so whatever that call changes on the player is
        // written to the file.
        SaveSystem.Save_Game();
        Destroy(GetComponentInParent<Canvas>().gameObject);
    }

    public void SelectLand()
    {
        PanelController.ClosePanel(tutorialPanels[index]);
        // Without the true argument only active slots get the listener, unlike SelectBoughtLand,
        // which includes inactive ones.
        var buildingSlots = AllBuildingController.Instance.GetComponentsInChildren<BuildingSlot>();
        foreach (var buildingSlot in buildingSlots)
        {
            buildingSlot.GetComponent<Button>().onClick.AddListener(NextPanel);
        }
    }

    public void RemoveSelectLandTutorial()
    {
        // Removal searches the whole scene for active slots; RemoveListener on a button that never
        // had this listener does nothing.
        var buildingSlots = FindObjectsOfType<BuildingSlot>();
        foreach (var buildingSlot in buildingSlots)
        {
            buildingSlot.GetComponent<Button>().onClick.RemoveListener(NextPanel);
        }
    }

    public void SelectBoughtLand()
    {
        PanelController.ClosePanel(tutorialPanels[index]);
        var buildingSlots = AllBuildingController.Instance.GetComponentsInChildren<BuildingSlot>(true);
        for (int i = 0; i < buildingSlots.Length; i++)
        {
            if(buildingSlots[i].Occupied)
            {
                buildingSlots[i].GetComponent<Button>().onClick.AddListener(NextPanel);
            }
        }
    }

    public void RemoveSelectBoughtLand()
    {
        var buildingSlots = AllBuildingController.Instance.GetComponentsInChildren<BuildingSlot>(true);
        for (int i = 0; i < buildingSlots.Length; i++)
        {
            if (buildingSlots[i].Building != null)
            {
                buildingSlots[i].GetComponent<Button>().onClick.RemoveListener(NextPanel);
            }
        }
    }

    public void BuyNewBuilding()
    {
        PanelController.ClosePanel(tutorialPanels[index]);
        var buyBuildings = FindObjectsOfType<BuyBuilding>(true);
        foreach(var buyBuilding in buyBuildings)
        {
            // Every BuyBuilding, inactive ones included, is hooked, so a purchase through any of
            // them advances the tutorial.
            buyBuilding.BuyBuildingAction += NextPanel;
        }
    }
    public void RemoveBuyNewBuilding()
    {
        var buyBuildings = FindObjectsOfType<BuyBuilding>(true);
        foreach (var buyBuilding in buyBuildings)
        {
            buyBuilding.BuyBuildingAction -= NextPanel;
        }
    }

    public void SetFirstTaskTutorial()
    {
        PanelController.ClosePanel(tutorialPanels[index]);
        // Waits on the first task of the building currently shown in BuildingCanvas.
        // RemoveFirstTaskTutorial must run while that same building is shown, or it unsubscribes
        // from a different task.
        BuildingCanvas.Instance.ShownBuilding.Tasks[0].OnTaskEnd += NextPanel;
    }

    public void RemoveFirstTaskTutorial()
    {
        BuildingCanvas.Instance.ShownBuilding.Tasks[0].OnTaskEnd -= NextPanel;
    }

    public void SetOnRoundEnd()
    {
        PanelController.ClosePanel(tutorialPanels[index]);
        // For a building with four tasks this is index 3; as above, the matching Remove call must
        // see the same shown building.
        int lastTaskIndex = BuildingCanvas.Instance.ShownBuilding.Tasks.Length - 1;
        BuildingCanvas.Instance.ShownBuilding.Tasks[lastTaskIndex].OnTaskEnd += NextPanel;
    }

    public void RemoveOnRoundEnd()
    {
        int lastTaskIndex = BuildingCanvas.Instance.ShownBuilding.Tasks.Length - 1;
        BuildingCanvas.Instance.ShownBuilding.Tasks[lastTaskIndex].OnTaskEnd -= NextPanel;
    }

    private void RandomizeMentorSprite()
    {
        // Even odds between the first two sprites, so mentorSprites needs at least two entries.
        if(Random.Range(0f, 1f) < 0.5f)
        {
            mentorImage.sprite = mentorSprites[0];
        }
        else
        {
            mentorImage.sprite = mentorSprites[1];
        }
    }

    public async void StartTutorial()
    {
        if (Player.Instance.PlayerData.FirstTime == false)
        {
            Canvas canvas = GetComponentInParent<Canvas>();
            // Timer.saveTimer is set on this path too, just as EndTutorial sets it after a
            // completed tutorial.
            Timer.saveTimer = true;
            Destroy(canvas.gameObject);
        }
        else
        {
            // Text is translated before the layout pass, so panel sizes fit the translated
            // strings.
            TranslationController.TranslateGameobject(this.gameObject);
            foreach (var panel in tutorialPanels)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(panel.GetComponent<RectTransform>());
            }
            // Panels are rebuilt and the method yields once before hiding them, so their layout is
            // computed while they are still active; execution then resumes on Unity's main thread.
            await System.Threading.Tasks.Task.Yield();
            foreach (var panel in tutorialPanels)
            {
                panel.SetActive(false);
            }
            PanelController.OpenPanel(tutorialPanels[0]);
        }
    }
}
