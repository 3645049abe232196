using UnityEngine;
using UnityEngine.Advertisements;

public class initAds : MonoBehaviour {
    /// <summary>
    /// This value is passed unchanged to Advertisement.Initialize.
    /// </summary>
    public const string gameId = "YOUR_GAME_ID";

    // Use this for initialization
    void Start () {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Retries initialization every frame until the ads SDK reports it is ready.
        if (!Advertisement.isInitialized && Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId, false);
        }
    }
}
