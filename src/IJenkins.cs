/*
 * Build configuration contract: read-only bundle versions, IDs and game names for free, full and
 * Android builds, plus setup hooks for each build target.
 */
using UnityEngine;


public interface IJenkins
{
    string bundleVersionFree{get;}
    string bundleVersionFull{get;}
    string bundleVersionAndroid{get;}
    string bundleIdFree{get;}
    string bundleIdFull{get;}
    string bundleIdAndroid{get;}
    string gameNameFree{get;}
    string gameNameFull{get;}
    string gameNameAndroid{get;}
    /// <summary>
    /// The Android version code is an int, while the version names are strings.
    /// </summary>
    int bundleVersionCodeAndroid{get;}
    int account{get;}
    string codeGame{get;}
    string base64key{get;}
    

    //FREE
    void PreiOSFreeDevelopment();
    void PreiOSFreeProduction();
    
    //FULL
    void PreiOSFullProduction();

    void PreAndroidDevelopment();
    void PreAndroidFinal();
    
    /// <summary>
    /// The Custom hooks mirror the five Pre hooks, target for target.
    /// </summary>
    void CustomiOSFreeDevelopment();
    void CustomiOSFreeProduction();

    //FULL
    void CustomiOSFullProduction();
    void CustomAndroidDevelopment();
    void CustomAndroidFinal();
}
