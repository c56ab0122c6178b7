/*
 * Offers a building for purchase through a confirmation message. On confirmation it places the
 * building, closes the buy canvas, raises BuyBuildingAction and saves. The cost shown is the
 * player level that the purchase requires.
 */
using UnityEngine;
using TMPro;
public class BuyBuilding : MonoBehaviour
{
    [SerializeField]
    private BuildingData buildingData;

    public delegate void BuyBuildingDelegate();
    public BuyBuildingDelegate BuyBuildingAction;


    public void ShowMessage()
    {
        Message message = buildingData.BuyBuildingMessage;
        message.Cost = AllBuildingController.Level + 1;

        MessageController.Instance.ShowSmallMessage(message, BuyBuildingFunction);
    }

    private void BuyBuildingFunction()
    {
        // Passes only when the player's level is at least the cost set in ShowMessage: at Level 2,
        // level 3 buys. Otherwise the level shortage message is shown.
        if(Player.Instance.creditsEarned.level > AllBuildingController.Level)
        {
            AllBuildingController.Instance.BuyBuildingInSlot(buildingData);
            AllBuildingController.Instance.CloseBuyCanva();

            if (BuyBuildingAction != null)
                BuyBuildingAction();

            SaveSystem.Save_Game();
        }
        else
        {
            MessageController.Instance.ShowMessageNotEnoughResources(false);
        }
    }
}
