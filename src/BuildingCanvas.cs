/*
 * Panel that shows one building: its translated name, current sprite, summed reward and duration,
 * and one instantiated row per task. ShowBuilding subscribes to the building's NextTask to keep
 * the image current and opens the panel; OnDisable unsubscribes and destroys the rows. While a
 * building is shown, Update drives its task graphics every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BuildingCanvas : MonoBehaviour, Initilisable
{
    public static BuildingCanvas Instance;

    [SerializeField]
    private GameObject taskPrefab;
    [SerializeField]
    private TMP_Text buildingName;
    [SerializeField]
    private Image shownBuildingImage;
    [SerializeField]
    private TMP_Text buildingRewardText;
    [SerializeField]
    private TMP_Text buildingDurationText;
    [SerializeField]
    private VerticalLayoutGroup taskVerticalLayoutGroup;

    private Queue<GameObject> taskGameobjectToDestroy = new Queue<GameObject>();
    private Building shownBuilding;
    public Building ShownBuilding
    {
        get { return shownBuilding; }
    }

    private void OnDisable()
    {
        if (shownBuilding != null)
        {
            // Unsubscribes so a closed panel no longer reacts to that building's task changes.
            shownBuilding.NextTask -= ChangeBuildingImage;
        }
        shownBuilding = null;
        ClearGameobjectQueue(taskGameobjectToDestroy);
    }
    private void Update()
    {
        if (shownBuilding != null)
        {
            // Only the shown building gets GraphicsUpdate from this panel.
            shownBuilding.GraphicsUpdate();
        }
    }
    public void ShowStats()
    {
        // Stats are recalculated for each field; position 0 is rewards, 1 durations.
        buildingRewardText.text = shownBuilding.CalculateBuildingStats()[0];
        buildingDurationText.text = shownBuilding.CalculateBuildingStats()[1];
    }
    public void ChangeBuildingImage()
    {
        shownBuildingImage.sprite = shownBuilding.BuildingSprite;
        shownBuildingImage.preserveAspect = true;
    }
    public void ShowBuilding(Building building)
    {
        shownBuilding = building;
        buildingName.text = TranslationController.Translation(building.BuildingName);
        shownBuilding.NextTask += ChangeBuildingImage;
        ChangeBuildingImage();
        ShowStats();
        ShowTasks();
        UpgradeControler.Instance.HideUpgrades();
        PanelController.OpenPanel(gameObject);
    }

    private void ShowTasks()
    {
        // Rows from a previously shown building are destroyed before new ones are made.
        ClearGameobjectQueue(taskGameobjectToDestroy);
        for (int i = 0; i < shownBuilding.Tasks.Length; i++)
        {
            GameObject thisTask = Instantiate(taskPrefab, taskVerticalLayoutGroup.transform);
            shownBuilding.Tasks[i].GraphicSetup(thisTask);
            taskGameobjectToDestroy.Enqueue(thisTask);
        }
    }

    private void ClearGameobjectQueue(Queue<GameObject> gameObjects)
    {
        while(gameObjects.Count > 0)
        {
            Destroy(gameObjects.Dequeue());
        }
    }

    public void Initialize()
    {
        // Hides the panel after registering; ShowBuilding opens it through PanelController.
        Instance = this;
        gameObject.SetActive(false);
    }
}
