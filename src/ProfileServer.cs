using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Owner of the player profile (GameProgressInfo). The profile is read from PlayerPrefs on first
/// use (the saved one, else the backup, else a new game) and SaveProfile writes it back as XML.
/// The server makes itself on first use, on its own object kept through scene loads, so it is ready
/// before any manager loads its settings; once that object is destroyed, the next use makes a new
/// server that reads the saved profile again.
/// </summary>
public class ProfileServer : MonoBehaviour
{
    private const string ProfileKey = "Profile";
    private const string BackupKey = "ProfileBackup";

    private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(GameProgressInfo));
    private static ProfileServer _instance = null;
    private GameProgressInfo _gameProgressInfo = null;

    public static ProfileServer SINGLETON
    {
        get
        {
            if (_instance == null)
            {
                GameObject serverObject = new GameObject("ProfileServer");
                DontDestroyOnLoad(serverObject);
                _instance = serverObject.AddComponent<ProfileServer>();
            }
            return _instance;
        }
    }

    public GameProgressInfo GameProgressInfo
    {
        get
        {
            if (_gameProgressInfo == null)
            {
                _gameProgressInfo = Load(ProfileKey) ?? Load(BackupKey) ?? GameProgressInfo.NewGame();
            }
            return _gameProgressInfo;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this);
        }
    }

    /// <summary>
    /// Writes the profile; with saveBackup it is also kept as the backup, read when the main copy is
    /// missing or unreadable.
    /// </summary>
    public void SaveProfile(bool saveBackup)
    {
        StringWriter writer = new StringWriter();
        Serializer.Serialize(writer, GameProgressInfo);
        PlayerPrefs.SetString(ProfileKey, writer.ToString());
        if (saveBackup)
        {
            PlayerPrefs.SetString(BackupKey, writer.ToString());
        }
        PlayerPrefs.Save();
    }

    private static GameProgressInfo Load(string key)
    {
        string xml = PlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(xml))
        {
            return null;
        }
        try
        {
            return (GameProgressInfo)Serializer.Deserialize(new StringReader(xml));
        }
        catch (InvalidOperationException e)
        {
            Debug.LogWarning("ProfileServer: unreadable profile under \"" + key + "\": " + e.Message);
            return null;
        }
    }
}
