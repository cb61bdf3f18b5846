using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Hidden, scene-surviving relay that moves ad events raised on Java threads onto the Unity main
/// thread, where the game delegate is called.
/// </summary>
public class DradevexGameObject : MonoBehaviour
{

    private AdEvent e;
    private LCDMediationAndroid dradevexInstance;
    /// <summary>
    /// Filled from Java callback threads and drained on the main thread, so it is a synchronized
    /// queue.
    /// </summary>
    public Queue adEvents = Queue.Synchronized(new Queue());
    
    public enum AdStates { AdLoaded = 0, AdFailed= 1, AdCliked = 2, AdClosed =3, AdShowed =4, AdReward = 5 };

    public class AdEvent
    {
        public AdStates adState;
        public LCDMain.AdTypes adType;
        public string provider;
        public string zoneId;

        public AdEvent(AdStates _adState, LCDMain.AdTypes _adType, string _zoneId)
        {
            adState = _adState;
            adType = _adType;
            zoneId = _zoneId;
        }
    }
    
    
    
    /// <summary>
    /// Reuses any instance already in the scene and only repoints it at the newest Android back
    /// end.
    /// </summary>
    public static DradevexGameObject GetInstance(LCDMediationAndroid dradevexInstance) {
    
        //Search the scene to see if we have an instance of this object in it.
        DradevexGameObject Instance = GameObject.FindObjectOfType<DradevexGameObject>();

        // If we don't exist
        if (Instance == null)
        { 
            //Then, create new one...
            Instance = new GameObject("").AddComponent<DradevexGameObject>();
            // Hidden and excluded from builds, so it cannot be found or saved through the editor.
            Instance.gameObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.DontSaveInBuild;
            DontDestroyOnLoad(Instance.gameObject); //...and don't detroy it!
        }
        Instance.dradevexInstance = dradevexInstance;
        return Instance;
    }

    void Start()
    {

        StartCoroutine(CheckQueue());
    }

    /// <summary>
    /// Handles at most one event per 0.1 s tick, so a burst of six events takes about 0.6 s to
    /// reach the game.
    /// </summary>
    public IEnumerator CheckQueue()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.1f);

            if (adEvents.Count > 0)
            {
                 e = (AdEvent)adEvents.Dequeue();

                 dradevexInstance.RunEvent(e);
            }
        }
    }

    public void Destroy()
    {
        Destroy(this);
    }
}
