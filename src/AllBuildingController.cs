using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Parent of the building slots: runs every building and restores the saved ones.
/// </summary>
public class AllBuildingController : MonoBehaviour
{
    public static AllBuildingController Instance;

    /// <summary>
    /// Buildings built; a new game scene starts at 0.
    /// </summary>
    public static int Level;

    [SerializeField]
    private GameObject buyCanva;

    private List<Building> buildings = new List<Building>();

    private void Awake()
    {
        Instance = this;
        Level = 0;
        foreach (Initilisable initilisable in FindObjectsOfType<MonoBehaviour>(true).OfType<Initilisable>())
        {
            initilisable.Initialize();
        }
    }

    /// <summary>
    /// Each saved slot goes back into the slot with the same index.
    /// </summary>
    private void Start()
    {
        BuildingSlot[] buildingSlots = GetComponentsInChildren<BuildingSlot>(true);
        foreach (SavedBuildingSlot savedBuildingSlot in Player.Instance.SavedAllBuildingSlots.SavedBuildingSlots)
        {
            foreach (BuildingSlot buildingSlot in buildingSlots)
            {
                if (buildingSlot.index == savedBuildingSlot.Index)
                    buildingSlot.LoadBuildingSlot(savedBuildingSlot);
            }
        }
    }

    private void Update()
    {
        for (int i = 0; i < buildings.Count; i++)
        {
            buildings[i].Update();
        }
    }

    public void AddBuilding(Building building)
    {
        buildings.Add(building);
    }

    /// <summary>
    /// Buildings past their first round, whose tasks run by themselves.
    /// </summary>
    public int BuildingsAutomated()
    {
        return buildings.Count(building => building.Round > 1);
    }

    public void BuyBuildingInSlot(BuildingData buildingData)
    {
        Building building = new Building(buildingData);
        AddBuilding(building);
        BuildingSlot.Instance.SetupSlot(building);
    }

    public void OpenBuyCanva()
    {
        PanelController.OpenPanel(buyCanva);
    }

    public void CloseBuyCanva()
    {
        PanelController.ClosePanel(buyCanva);
    }
}
