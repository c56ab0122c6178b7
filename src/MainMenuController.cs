/*
 * Drives the main menu: sets up translation and language in Awake, translates the scene in Start,
 * switches panels, and enables loading only when a save exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] allPanels;

    [SerializeField]
    private Button loadButton;


    void Awake()
    {
        TranslationController.Initialise();
        LanguageController.Initialise();
    }

    private void Start()
    {
        if (SaveSystem.SaveExists())
            loadButton.interactable = true;
        else
            loadButton.interactable = false;

        TranslationController.TranslateScene();
    }

    public void OpenPanel(GameObject panel)
    {
        // Hides every listed panel first, so the chosen one is the only panel of the array left
        // visible.
        for(int i = 0; i < allPanels.Length; i++)
        {
            allPanels[i].SetActive(false);
        }

        panel.SetActive(true);
    }

    public void LoadScene(string name)
    {
        SceneLoader.LoadScene(name);
    }

    public void LoadGame()
    {
        SaveSystem.LoadGame();
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    
}
