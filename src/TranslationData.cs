/*
 * Asset holding one text in five languages; TranslationController loads every such asset and links
 * the versions together.
 */
using UnityEngine;

[CreateAssetMenu]
public class TranslationData : ScriptableObject
{
    [TextArea(1, 30)] public string English;
    [TextArea(1, 30)] public string Spanish;
    [TextArea(1, 30)] public string French;
    [TextArea(1, 30)] public string Greek;
    [TextArea(1, 30)] public string Polish;
}
