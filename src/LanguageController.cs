/*
 * Keeps the current language in a static field backed by the PlayerPrefs key "Language". English
 * is written on first run, and the scene is retranslated whenever the language changes.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour
{
    public static string Language = "English";

    public static void Initialise()
    {
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetString("Language", "English");
            Language = "English";
        }
        else
        {
            Language = PlayerPrefs.GetString("Language");
        }
            
    }

    public void ChangeLanguage(string language)
    {
        PlayerPrefs.SetString("Language", language);
        Language = language;
        TranslationController.TranslateScene();
    }
}
