/*
 * Holds localized strings for each language; sc_game reads other.language[language].text[index] to
 * get the current language's text.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ClassLanguage
{
    public List<ClassString> language;
}

[System.Serializable]
public class ClassString
{
    public List<string> text = new List<string>();
}

public class sc_language : MonoBehaviour
{
    public int language;
    public ClassLanguage other;
}
