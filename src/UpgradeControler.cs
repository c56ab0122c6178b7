/*
 * Shows a task's upgrades as a horizontal row of cards. Initialize registers the static Instance,
 * finds the layout group and hides the panel, so it must run before ShowUpgrades. Each
 * ShowUpgrades call destroys the previous cards, creates one card per upgrade at a quarter of the
 * parent width, and lets each Upgrade fill its own card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeControler : MonoBehaviour, Initilisable
{
    [SerializeField]
    GameObject upgradePrefab;

    HorizontalLayoutGroup horizontalLayoutGroup;

    /// <summary>
    /// Cards from the last ShowUpgrades call, destroyed at the start of the next so that rows do
    /// not pile up.
    /// </summary>
    Queue<GameObject> upgradesToDestroy = new Queue<GameObject>();

    public static UpgradeControler Instance;

    private float PrefabWidth()
    {
        // A quarter of the layout group's parent width; for example, 800 units gives cards 200
        // wide, so four fit across.
        return horizontalLayoutGroup.transform.parent.GetComponent<RectTransform>().rect.width / 4;
    }

    public void ShowUpgrades(Task task)
    {
        ClearGameobjectQueue(upgradesToDestroy);

        for (int i = 0; i < task.Upgrades.Length; i++)
        {
            GameObject obj = Instantiate(upgradePrefab, horizontalLayoutGroup.transform);
            var upgradePrefabRectTransform = obj.GetComponent<RectTransform>();
            upgradePrefabRectTransform.sizeDelta = new Vector2(this.PrefabWidth(), upgradePrefabRectTransform.sizeDelta.y);
            task.Upgrades[i].GraphicUpgrade(obj);

            upgradesToDestroy.Enqueue(obj);
        }
        gameObject.SetActive(true);
    }

    public void HideUpgrades()
    {
        gameObject.SetActive(false);
    }

    private void ClearGameobjectQueue(Queue<GameObject> gameObjects)
    {
        while (gameObjects.Count > 0)
        {
            Destroy(gameObjects.Dequeue());
        }
    }

    public void Initialize()
    {
        Instance = this;
        horizontalLayoutGroup = GetComponentInChildren<HorizontalLayoutGroup>(true);
        gameObject.SetActive(false);
    }

}
