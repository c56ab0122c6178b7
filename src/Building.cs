/*
 * Runs one building's chain of tasks. Tasks are built from BuildingData and each unlocks the next
 * as it ends; after the first full round every ending task starts the next one instead, wrapping
 * to the first. Each round end pays the player the sum of task rewards. A building is created new
 * or restored from SavedBuilding; both raise AllBuildingController.Level and notify the
 * achievement observers, Active for new and Inactive for restored.
 */
using UnityEngine;

public class Building : Subject
{
    private string buildingName;

    private Task[] tasks;

    private BuildingData buildingData;
    private Task activeTask;
    /// <summary>
    /// BuildingCanvas and BuildingSlot subscribe their image refresh to this.
    /// </summary>
    public Building.TaskChanged NextTask;
    private int round = 1;

    public string BuildingName
    {
        get { return buildingName; }
    }
    public Task[] Tasks
    {
        get { return tasks; }
    }
    public Task ActiveTask
    {
        set { activeTask = value; }
    }
    public int Round
    {
        get { return round; }
    }
    public Sprite BuildingSprite { get; private set; }
    public BuildingUpgrades buildingUpgrades { get; private set; }

    public Building(BuildingData buildingData)
    {
        // Works on a copy of the data asset, so changes made through it leave the asset itself
        // untouched.
        this.buildingData = UnityEngine.Object.Instantiate(buildingData);
        buildingName = buildingData.Name;

        SetupTasks();
        // SetupTasks must run first: the sprite comes from tasks[0] and BuildingUpgrades reads
        // Tasks.
        tasks[0].SetBuildingSprite();
        buildingUpgrades = new BuildingUpgrades(this);

        // Raised before the notification below so BuildAllBuildings already counts this building.
        AllBuildingController.Level++;

        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllTasks_I));
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllTasks_II));
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllTasks_III));
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.BuildAllBuildings));
        Notify(NotificationType.BuildingBuilt_Active);
    }
    public Building(SavedBuilding savedBuilding)
    {
        // Observers come first; the Inactive notification lets achievements complete without
        // showing their messages.
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllTasks_I));
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllTasks_II));
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.CompleteAllTasks_III));
        AddObserver(AchievementController.Instance.GetAchievement(AchievementType.BuildAllBuildings));
        LoadBuilding(savedBuilding);

        AllBuildingController.Level++;
        
        Notify(NotificationType.BuildingBuilt_Inactive);
    }

    public void Update()
    {
        if (activeTask != null)
            activeTask.Update();
    }
    public void GraphicsUpdate()
    {
        if (activeTask != null)
            activeTask.GraphicsUpdate();
    }
    private void SetupTasks()
    {
        tasks = new Task[buildingData.Tasks.Length];
        for (int i = 0; i < buildingData.Tasks.Length; i++)
        {
            tasks[i] = new Task(buildingData.Tasks[i], this, i);
            // Every task unlocks its successor when it ends; the last task also ends the round,
            // after UnlockNextTask has run.
            tasks[i].OnTaskEnd += UnlockNextTask;
        }
        tasks[tasks.Length - 1].OnTaskEnd += OnRoundEnd;
        tasks[0].Unlock();
    }
    private void StartNextTask()
    {
        int taskIndex;
        if (activeTask == null)
        {
            taskIndex = 0;
            tasks[taskIndex].StartTask();
        }
        else
        {
            // Example with 3 tasks: active index 1 starts task 2, index 2 wraps to task 0.
            taskIndex = TaskIndex(activeTask);
            if (taskIndex < tasks.Length - 1)
            {
                taskIndex++;
                tasks[taskIndex].StartTask();
            }
            else
            {
                taskIndex = 0;
                tasks[taskIndex].StartTask();
            }
        }
    }
    private int TaskIndex(Task task)
    {
        for (int i = 0; i < tasks.Length; i++)
        {
            // Matches by hash code, returning -1 when no task matches.
            if (task.GetHashCode() == tasks[i].GetHashCode())
            {
                return i;
            }
        }
        return -1;
    }
    private void UnlockNextTask()
    {
        // Works from activeTask; with 3 tasks index 0 unlocks task 1, and index 2 unlocks nothing.
        int taskIndex = TaskIndex(activeTask);
        if (taskIndex < tasks.Length - 1)
        {
            tasks[taskIndex + 1].Unlock();
        }
    }
    private void OnRoundEnd()
    {
        round++;
        // Only the end of the first round automates the tasks, starts the loop at task 0 and sends
        // the Active round notification; later rounds just refresh graphics and pay.
        if (round == 2)
        {
            AutomatiseTasks();
            tasks[0].StartTask();
            Notify(NotificationType.BuildingRoundCompleted_Active);
        }
        if (BuildingCanvas.Instance.ShownBuilding == this)
        {
            for (int i = 0; i < tasks.Length; i++)
            {
                tasks[i].ResetGraphics();
                tasks[i].CheckUpgradeMark();
            }
        }
        GiveRewards();
    }
    private void AutomatiseTasks()
    {
        for (int i = 0; i < tasks.Length; i++)
        {
            tasks[i].OnTaskEnd += StartNextTask;
            tasks[i].OnTaskEnd -= UnlockNextTask;
        }
    }

    public void SetBuildingSprite(Sprite taskBuildingSprite)
    {
        BuildingSprite = taskBuildingSprite;
    }

    private void GiveRewards()
    {
        int rewards = 0;
        for (int i = 0; i < tasks.Length; i++)
        {
            rewards += tasks[i].Reward();
        }
        Player.Instance.AddMoney(rewards);

    }
    public void DeselectTasks()
    {
        for (int i = 0; i < tasks.Length; i++)
        {
            tasks[i].DeselectTask();
        }
    }
    public string[] CalculateBuildingStats()
    {
        int buildingRewards = 0;
        float buildingDurations = 0;

        for (int i = 0; i < tasks.Length; i++)
        {
            buildingRewards += tasks[i].Reward();
            buildingDurations += tasks[i].MaxDuration();
        }
        // Index 0 is the reward total and 1 the summed maximum durations; BuildingCanvas.ShowStats
        // reads them by these positions.
        return new string[2] { buildingRewards.ToString(), buildingDurations.ToString() };
    }
    public SavedBuilding SaveBuilding()
    {
        SavedBuilding savedBuilding = new SavedBuilding();

        savedBuilding.BuildingName = buildingName;
        // -1 marks no active task; LoadBuilding checks for the same value.
        if (activeTask != null)
        {
            savedBuilding.ActiveTaskIndex = activeTask.TaskIndex;
        }
        else savedBuilding.ActiveTaskIndex = -1;

        savedBuilding.Round = round;

        savedBuilding.SavedTasks = new SavedTask[tasks.Length];
        for (int i = 0; i < tasks.Length; i++)
        {
            savedBuilding.SavedTasks[i] = tasks[i].SaveTask();
        }
        return savedBuilding;
    }
    public void LoadBuilding(SavedBuilding serializableBuilding)
    {
        // Data is found by name under the Resources folder Buildings, so saved names must match
        // asset names.
        buildingData = Resources.Load<BuildingData>("Buildings/" + serializableBuilding.BuildingName);
        buildingName = serializableBuilding.BuildingName;

        SetupTasks();

        round = serializableBuilding.Round;

        for (int i = 0; i < serializableBuilding.SavedTasks.Length; i++)
        {
            tasks[i].LoadTask(serializableBuilding.SavedTasks[i]);
        }

        if (serializableBuilding.ActiveTaskIndex != -1)
        {
            activeTask = tasks[serializableBuilding.ActiveTaskIndex];
            activeTask.SetBuildingSprite();
        }
        else tasks[0].SetBuildingSprite();
        buildingUpgrades = new BuildingUpgrades(this);

        // A building past its first round resumes the automatic loop from the saved active task.
        if (round > 1)
        {
            AutomatiseTasks();
            activeTask.StartTask();
        }
    }

    // Delegates
    public delegate void TaskChanged();
}
