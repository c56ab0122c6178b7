using UnityEngine;

/// <summary>
/// Saves the game every 30 seconds of play while saveTimer is on; it is off when the scene starts.
/// </summary>
public class Timer : MonoBehaviour
{
    public static bool saveTimer;

    private float time;

    private void Awake()
    {
        saveTimer = false;
    }

    private void Update()
    {
        if (saveTimer)
        {
            time += Time.deltaTime;
            if (time >= 30)
            {
                time = 0;
                SaveSystem.Save_Game();
            }
        }
    }
}
