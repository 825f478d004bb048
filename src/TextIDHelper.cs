/*
 * Localises a UI Text once at Awake by looking up textID through Language.GetText. A null or empty
 * id is reported to Crashlytics and leaves the text as set in the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextIDHelper : MonoBehaviour
{
    public string textID;

    // Use this for initialization
    void Awake()
    {
        if (textID == null || textID == string.Empty)
        {
            Fabric.Crashlytics.Crashlytics.RecordCustomException("LanguageKey Exception", "TextIDHelper key is null", StackTraceUtility.ExtractStackTrace());
            return;
        }

        Text textField = FindUIText();
        if (textField != null)
        {
            textField.text = Language.GetText(textID);
        }
    }

    private Text FindUIText()
    {
        // Searches this object and its children; a null result from both lookups leaves the text
        // untouched.
        Text text = GetComponentInChildren<Text>();
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        return text;
    }
}
