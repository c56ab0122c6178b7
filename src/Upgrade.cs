/*
 * Models one purchasable upgrade of a task and draws it into a UI card. The constructor copies an
 * UpgradeData asset, scales its cost with AllBuildingController.Level and prepares a Message
 * carrying that cost and the power as reward. GraphicUpgrade fills a card prefab through fixed
 * child paths and keeps a reference to it. Clicking an unbought card shows the message, which is
 * given BuyUpgrade. A purchase spends credits, redraws the kept card as bought, refreshes the
 * building stats, lets the task recheck its upgrades and notifies observers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class Upgrade : Subject
{
    private string upgradeName;
    private Sprite sprite;
    private Sprite rewardSprite;

    private int cost;
    private bool completed;
    private Task task;
    private UpgradeType upgradeType;
    private float power;

    /// <summary>
    /// Card drawn last by GraphicUpgrade; BuyUpgrade redraws it, so a card must have been drawn
    /// before a purchase.
    /// </summary>
    private GameObject gameObjectTarget;

    private Message upgradeMessage;

    public bool Completed { get => completed; }
    public UpgradeType UpgradeType { get => upgradeType; }
    public float Power { get => power; }


    public Upgrade(UpgradeData upgradeData, Task task)
    {
        upgradeName = upgradeData.Name;
        sprite = upgradeData.Sprite;
        cost = upgradeData.Cost;
        // Replaces the raw cost assigned just above with the value LevelAdjusted returns for the
        // current level and the factor 0.3.
        cost = Extentions.LevelAdjusted(upgradeData.Cost, AllBuildingController.Level, 0.3f);
        completed = false;
        upgradeType = upgradeData.UpgradeType;
        power = upgradeData.Power;
        rewardSprite = upgradeData.RewardSprite;  

        // Message is a struct, so this is a copy; setting Cost and RewardText leaves the asset
        // unchanged.
        upgradeMessage = upgradeData.Message;
        upgradeMessage.Cost = cost;
        upgradeMessage.RewardText = power.ToString();

        this.task = task;
    }

    public void BuyUpgrade()
    {
        // Shows the not-enough-credits message when the player cannot afford it.
        if (Player.Instance.CanBuy(cost))
        {
            // completed is set before the redraw so that GraphicUpgrade takes the bought branch.
            completed = true;
            Player.Instance.SubstractMoney(cost);
            GraphicUpgrade(gameObjectTarget);
            BuildingCanvas.Instance.ShowStats();
            task.CheckUpgradeMark();
            Notify(NotificationType.AllUpgradesCompleted_Active);
        }
        else
        {
            MessageController.Instance.ShowMessageNotEnoughResources(true);
        }
    }

    public void LoadUpgrade(bool completed)
    {
        this.completed = completed;
        // Sends the Inactive notification whether or not the upgrade was bought, then removes the
        // building's upgrade observer from this upgrade, so later purchases no longer reach it.
        Notify(NotificationType.AllUpgradesCompleted_Inactive);
        RemoveObserver(task.Building.buildingUpgrades);
    }

    public void GraphicUpgrade(GameObject prefab)
    {
        var text = prefab.GetComponentInChildren<TMP_Text>();
        // Child paths must match the prefab exactly; Find returns null for a missing path and the
        // GetComponent call that follows then throws.
        var image = prefab.transform.Find("LowerPanel/LeftPanel/UpgradeImage").GetComponent<Image>();
        var buyPanel = prefab.transform.Find("LowerPanel/RightPanel/CanBeBought").gameObject;
        var boughtPanel = prefab.transform.Find("LowerPanel/RightPanel/Bought").gameObject;
        var boughtCover = prefab.transform.Find("BoughtCover").gameObject;

        var costRewardImage = prefab.transform.Find("LowerPanel/RightPanel/CanBeBought/RewardImage").GetComponent<Image>();
        var boughtRewardImage = prefab.transform.Find("LowerPanel/RightPanel/Bought/RewardImage").GetComponent<Image>();
        costRewardImage.sprite = rewardSprite;
        boughtRewardImage.sprite = rewardSprite;

        costRewardImage.preserveAspect = true;
        boughtRewardImage.preserveAspect = true;

        text.text = TranslationController.Translation(upgradeName);

        image.sprite = sprite;
        image.preserveAspect = true;

        this.gameObjectTarget = prefab;

        if (completed)
        {
            var boughtRewardText = prefab.transform.Find("LowerPanel/RightPanel/Bought/RewardImage/BoughtRewardText").GetComponent<TMP_Text>();
            boughtRewardText.text = power.ToString();
            buyPanel.SetActive(false);
            boughtPanel.SetActive(true);
            boughtCover.SetActive(true);
            // A bought card loses its Button, so it can no longer open the purchase message.
            Object.Destroy(prefab.GetComponent<Button>());
        }
        else
        {
            var costText = prefab.transform.Find("LowerPanel/RightPanel/CanBeBought/CostImage/CostText").GetComponent<TMP_Text>();
            var boughtText = prefab.transform.Find("LowerPanel/RightPanel/CanBeBought/RewardImage/BoughtRewardText").GetComponent<TMP_Text>();
            buyPanel.SetActive(true);
            boughtPanel.SetActive(false);
            costText.text = cost.ToString();
            boughtText.text = power.ToString();
            boughtCover.SetActive(false);

            // Cards come freshly instantiated from UpgradeControler.ShowUpgrades, so each card
            // gets its own Button with one listener.
            prefab.AddComponent<Button>().onClick.AddListener(ShowMessage);
        }
    }

    private void ShowMessage()
    {
        // BuyUpgrade is handed to the message, and credits are checked only when it runs, not when
        // the card is clicked.
        MessageController.Instance.ShowSmallMessage(upgradeMessage, BuyUpgrade);
    }
}
