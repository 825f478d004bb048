/*
 * Persists the user state as JSON in user.json under Application.persistentDataPath. Save
 * serializes the whole UserState with LitJson and rewrites the file, Load returns the raw text or
 * an empty string when the file is absent, and Reset deletes it.
 */
using System.IO;
using UnityEngine;
using LitJson;

public class StorageService
{

    private const string FILENAME = "/user.json";


    public StorageService()
    {

    }

    /// <summary>
    /// Returns JSON text rather than a UserState, so callers must parse it and handle the
    /// empty-string case.
    /// </summary>
    public string Load()
    {
        string filePath = Application.persistentDataPath + FILENAME;
        Debug.Log("load settings from: " + filePath);

        // Check if file exists
        if (File.Exists(filePath))
        {
            // Read the json from the file into a string
            StreamReader rd = File.OpenText(filePath);
            if (rd == null)
            {
                Debug.Log("no such file: " + filePath);
                return string.Empty;
            }
            string userJson = rd.ReadToEnd();
            rd.Close();
            return userJson;
        }
        else
        {
            Debug.Log("no such file: " + FILENAME);
            return string.Empty;
        }

    }

    public void Save(UserState userState)
    {
        // LitJson writes the public fields of UserState, so new public fields are saved too.
        string json = JsonMapper.ToJson(userState);	
        string filePath = Application.persistentDataPath + FILENAME;
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        StreamWriter wr = File.CreateText(filePath);
        wr.Write(json);	
        wr.Close();
    }

    public void Reset()
    {
        string filePath = Application.persistentDataPath + FILENAME;
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
    }
}
