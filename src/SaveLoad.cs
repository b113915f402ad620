/*
 * Persists the static savedGames list of Character objects to one binary file in
 * Application.persistentDataPath using BinaryFormatter. Save overwrites the whole file, and Load
 * replaces the list only when the file exists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System.IO;

public static class SaveLoad
{
    public static List<Character> savedGames = new List<Character>();

    /// <summary>
    /// The leading slash is needed because the name is appended straight to the directory path.
    /// </summary>
    const string FileName = "/stateSoft1.gd";

    public static void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing save before the list is written.
        FileStream file = File.Create(Application.persistentDataPath + FileName);
        bf.Serialize(file, savedGames);
        file.Close();
    }

    public static void Load()
    {
        // Without a file, savedGames keeps its current contents, an empty list at first.
        if (File.Exists(Application.persistentDataPath + FileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.Open(Application.persistentDataPath + FileName, FileMode.Open))
            {
                savedGames = (List<Character>)bf.Deserialize(file);
            }

        }
    }
}
