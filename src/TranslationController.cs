/*
 * Translates UI strings between five languages using the TranslationData assets in
 * Resources/TranslationData. Initialise runs only once and builds one map per language, from each
 * text in that language to all five of its translations. It also builds a reverse map from any
 * known text to the language it is written in. Translation uses the reverse map to find the text's
 * source language and returns the text in LanguageController.Language; unknown text comes back
 * unchanged. The TMP helpers rewrite text components in place, and none of them work before
 * Initialise has run, because the per-language lookup throws on an empty dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class TranslationController
{
    /// <summary>
    /// The outer key is the source language, the middle key is a text in that language, and the
    /// inner map gives that text in each language.
    /// </summary>
    static Dictionary<string, Dictionary<string, Dictionary<string, string>>> dictionary = new();
    /// <summary>
    /// Maps every known text, whatever its language, to the name of that language.
    /// </summary>
    static Dictionary<string, string> allTexts = new();

    static bool initialised = false;

    public static void Initialise()
    {
        if(!initialised)
        {
            Dictionary<string, Dictionary<string, string>> englishDictionary = new();
            Dictionary<string, Dictionary<string, string>> spanishDictionary = new();
            Dictionary<string, Dictionary<string, string>> frenchDictionary = new();
            Dictionary<string, Dictionary<string, string>> greekDictionary = new();
            Dictionary<string, Dictionary<string, string>> polishDictionary = new();
            // Each asset's translations map is stored under its text in all five languages, so the
            // five lookups share one object. Dictionary.Add throws on a duplicate key. Two assets
            // sharing a text, or one asset with the same string in two languages, stop Initialise
            // with an exception.
            foreach (var translationData in Resources.LoadAll<TranslationData>("TranslationData"))
            {
                Dictionary<string, string> translations = new();
                translations.Add("English", translationData.English);
                translations.Add("Spanish", translationData.Spanish);
                translations.Add("French", translationData.French);
                translations.Add("Greek", translationData.Greek);    
                translations.Add("Polish", translationData.Polish);
                englishDictionary.Add(translationData.English, translations);
                spanishDictionary.Add(translationData.Spanish, translations);
                frenchDictionary.Add(translationData.French, translations);
                greekDictionary.Add(translationData.Greek, translations);
                polishDictionary.Add(translationData.Polish, translations);

                allTexts.Add(translationData.English, "English");
                allTexts.Add(translationData.Spanish, "Spanish");
                allTexts.Add(translationData.French, "French");
                allTexts.Add(translationData.Greek, "Greek");
                allTexts.Add(translationData.Polish, "Polish");
            }
            dictionary.Add("English", englishDictionary);
            dictionary.Add("Spanish", spanishDictionary);
            dictionary.Add("French", frenchDictionary);
            dictionary.Add("Greek", greekDictionary);
            dictionary.Add("Polish", polishDictionary);
            initialised = true;
        }
    }

    public static string Translation(string text)
    {
        string wantedLanguage = LanguageController.Language;
        string currentLanguage;
        // Text found in no asset falls back to English; it then misses the English map as well and
        // is returned unchanged.
        if(allTexts.ContainsKey(text))
        {
            currentLanguage = allTexts[text];
        }
        else
        {
            currentLanguage = "English";
        }

        if (dictionary[currentLanguage].ContainsKey(text))
        {
            // Example: with Spanish selected, an asset's French text is found through allTexts as
            // French, and that entry's Spanish string is returned. The wanted language must be one
            // of the five names added above, or this lookup throws.
            return dictionary[currentLanguage][text][wantedLanguage];
        }
        return text;
    }

    public static string Translation(string text, bool debug)
    {
        string wantedLanguage = LanguageController.Language;
        string currentLanguage;
        if (allTexts.ContainsKey(text))
        {
            currentLanguage = allTexts[text];
        }
        else
        {
            currentLanguage = "English";
        }

        if (dictionary[currentLanguage].ContainsKey(text))
        {
            return dictionary[currentLanguage][text][wantedLanguage];
        }
        return text;
    }

    public static void TranslateTMP(TMPro.TMP_Text tMP_Text)
    {
        // The reverse map knows texts in every language, so already-translated text translates
        // again correctly after a language switch.
        tMP_Text.text = Translation(tMP_Text.text);
    }

    public static void TranslateScene()
    {
        // Only TMP_Text components under the ButtonClicker object returned by FindObjectOfType are
        // changed, inactive ones included.
        var sceneTexts = MonoBehaviour.FindObjectOfType<ButtonClicker>().gameObject.GetComponentsInChildren<TMPro.TMP_Text>(true);
        foreach (var text in sceneTexts)
        {
            TranslateTMP(text);
        }
    }

    public static void TranslateGameobject(GameObject gameObject)
    {
        var sceneTexts = gameObject.GetComponentsInChildren<TMPro.TMP_Text>(true);
        foreach (var text in sceneTexts)
        {
            TranslateTMP(text);
        }
    }
}
