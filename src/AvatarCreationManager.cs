/*
 * Singleton for the avatar creation scene. In Awake it finds the RoomController on the GameObject
 * named Room, and in Start it has that controller load its settings.
 */
using UnityEngine;

public class AvatarCreationManager : MonoBehaviour {
    
    private static AvatarCreationManager _instance = null;
    private RoomController _roomController;

    public static AvatarCreationManager SINGLETON
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Only the first instance is kept as SINGLETON; later ones destroy their GameObject.
    /// </summary>
    void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        _roomController = GameObject.Find("Room").GetComponent<RoomController>();
    }

    void Start()
    {
        _roomController.LoadSettings();
    }

    void onDestroy()
    {
        _roomController = null;
    }
}
