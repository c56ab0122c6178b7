using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One timed step of a building's chain. It fills over its duration, pays through its building and
/// keeps its UI prefab so it can redraw itself.
/// </summary>
public class Task
{
    private TaskData taskData;
    private Building building;
    private int taskIndex;
    private Upgrade[] upgrades;

    private bool unlocked;
    private bool completed;
    private bool running;
    private float completionPercent;
    private int round;

    private GameObject gameObjectTarget;

    public Building.TaskChanged OnTaskEnd;

    public Building Building { get => building; }
    public int TaskIndex { get => taskIndex; }
    public Upgrade[] Upgrades { get => upgrades; }
    public bool Repeatable { get => taskData.Repeatable; }

    public Task(TaskData taskData, Building building, int index)
    {
        this.taskData = taskData;
        this.building = building;
        taskIndex = index;

        upgrades = new Upgrade[taskData.Upgrades.Length];
        for (int i = 0; i < upgrades.Length; i++)
        {
            upgrades[i] = new Upgrade(taskData.Upgrades[i], this);
        }
    }

    /// <summary>
    /// The lock is redrawn only while this building is the one shown.
    /// </summary>
    public void Unlock()
    {
        unlocked = true;
        if (BuildingCanvas.Instance.ShownBuilding == building)
            Child("LockCover").SetActive(false);
    }

    /// <summary>
    /// A finished task begins again from 0; a loaded half-done one keeps its progress.
    /// </summary>
    public void StartTask()
    {
        building.ActiveTask = this;
        if (completed)
        {
            completed = false;
            completionPercent = 0;
        }
        running = true;
        SetBuildingSprite();
    }

    public void Update()
    {
        if (!running)
            return;

        completionPercent += Time.deltaTime / MaxDuration();
        if (completionPercent >= 1)
        {
            completionPercent = 1;
            running = false;
            completed = true;
            round++;
            if (OnTaskEnd != null)
                OnTaskEnd();
        }
    }

    public void SetBuildingSprite()
    {
        building.SetBuildingSprite(taskData.BuildingSprite);
        if (building.NextTask != null)
            building.NextTask();
    }

    /// <summary>
    /// The data's reward plus the Power of each bought IncreaseReward upgrade.
    /// </summary>
    public int Reward()
    {
        int reward = taskData.Reward;
        foreach (Upgrade upgrade in upgrades)
        {
            if (upgrade.Completed && upgrade.UpgradeType == UpgradeType.IncreaseReward)
                reward += Mathf.RoundToInt(upgrade.Power);
        }
        return reward;
    }

    /// <summary>
    /// The data's duration less the Power of each bought ReduceMaxDuration upgrade.
    /// </summary>
    public float MaxDuration()
    {
        float duration = taskData.Duration;
        foreach (Upgrade upgrade in upgrades)
        {
            if (upgrade.Completed && upgrade.UpgradeType == UpgradeType.ReduceMaxDuration)
                duration -= upgrade.Power;
        }
        return duration;
    }

    public SavedTask SaveTask()
    {
        SavedTask savedTask = new SavedTask
        {
            Index = taskIndex,
            Unlocked = unlocked,
            Completed = completed,
            CompletionPercent = completionPercent,
            Round = round,
            Upgrades = new bool[upgrades.Length]
        };
        for (int i = 0; i < upgrades.Length; i++)
        {
            savedTask.Upgrades[i] = upgrades[i].Completed;
        }
        return savedTask;
    }

    public void LoadTask(SavedTask savedTask)
    {
        taskIndex = savedTask.Index;
        unlocked = savedTask.Unlocked;
        completed = savedTask.Completed;
        completionPercent = savedTask.CompletionPercent;
        round = savedTask.Round;
        for (int i = 0; i < savedTask.Upgrades.Length; i++)
        {
            upgrades[i].LoadUpgrade(savedTask.Upgrades[i]);
        }
    }

    /// <summary>
    /// Fills a prefab that must contain every child looked up below, and keeps it for redraws.
    /// </summary>
    public void GraphicSetup(GameObject prefab)
    {
        gameObjectTarget = prefab;

        Child("TaskName").GetComponent<TMP_Text>().text = TranslationController.Translation(taskData.Name);
        Image taskImage = Child("TaskImage").GetComponent<Image>();
        taskImage.sprite = taskData.Sprite;
        taskImage.preserveAspect = true;
        Child("RewardText").GetComponent<TMP_Text>().text = Reward().ToString();
        Child("DurationText").GetComponent<TMP_Text>().text = MaxDuration().ToString();
        Child("LockCover").SetActive(!unlocked);
        DeselectTask();
        GraphicsUpdate();
        CheckUpgradeMark();

        prefab.GetComponent<Button>().onClick.AddListener(SelectTask);
    }

    /// <summary>
    /// Shows this task's upgrades; in round one it also starts the task when it may run.
    /// </summary>
    private void SelectTask()
    {
        building.DeselectTasks();
        Child("Selected").SetActive(true);
        UpgradeControler.Instance.ShowUpgrades(this);

        if (building.Round == 1 && unlocked && !completed && !running)
            StartTask();
    }

    public void GraphicsUpdate()
    {
        Child("ProgressBar").GetComponent<Image>().fillAmount = completionPercent;
    }

    public void ResetGraphics()
    {
        Child("ProgressBar").GetComponent<Image>().fillAmount = 0;
    }

    /// <summary>
    /// The mark shows while any upgrade of this task is not bought.
    /// </summary>
    public void CheckUpgradeMark()
    {
        bool upgradeLeft = false;
        foreach (Upgrade upgrade in upgrades)
        {
            if (!upgrade.Completed)
                upgradeLeft = true;
        }
        Child("UpgradeMark").SetActive(upgradeLeft);
    }

    public void DeselectTask()
    {
        Child("Selected").SetActive(false);
    }

    private GameObject Child(string name)
    {
        return gameObjectTarget.transform.Find(name).gameObject;
    }
}
