/*
 * A map slot that holds at most one Building and mirrors its sprite through NextTask. Pressing it
 * opens the building panel when filled or the buy panel when empty, and records itself in the
 * static Instance. It also saves and restores its building together with its index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingSlot : MonoBehaviour
{
    public static BuildingSlot Instance;

    [SerializeField]
    public int index;

    private Building building;
    public Building Building
    {
        get { return building; }
    }
    private Image buildingImage;
    public bool Occupied;

    private void Awake()
    {
        buildingImage = GetComponent<Image>();
    }

    public void SetupSlot(Building building)
    {
        this.building = building;
        building.NextTask += ChangeBuildingImage;
        ChangeBuildingImage();
        Occupied = true;
    }
    public void ButtonPress()
    {
        if (building != null)
        {
            OpenBuildingCanva();
        }
        else
        {
            OpenSelectBuildingCanva();
        }
        // Set after the panel opens, so Instance names the most recently pressed slot.
        Instance = this;
    }

    public void ChangeBuildingImage()
    {
        buildingImage.sprite = building.BuildingSprite;
    }
    private void OpenBuildingCanva()
    {
        BuildingCanvas.Instance.ShowBuilding(building);
    }
    private void OpenSelectBuildingCanva()
    {
        AllBuildingController.Instance.OpenBuyCanva();
    }
    public SavedBuildingSlot SaveSlot()
    {
        return new SavedBuildingSlot
        {
            Index = index,
            SavedBuilding = building.SaveBuilding()
        };
    }
    public void LoadBuildingSlot(SavedBuildingSlot savedBuildingSlot)
    {
        Building loadedBuilding = new Building(savedBuildingSlot.SavedBuilding);
        AllBuildingController.Instance.AddBuilding(loadedBuilding);
        SetupSlot(loadedBuilding);
        // Sent last, after registering and showing the building, so the task achievements can
        // recount quietly.
        loadedBuilding.Notify(NotificationType.BuildingRoundCompleted_Inactive);
    }
}
