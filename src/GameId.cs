/*
 * Logs the Inspector-set gameid on Awake, then stores it in PlayerPrefs under "GameId".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameId : MonoBehaviour {
    public string gameid = string.Empty;
    void Awake() {
        Debug.Log(gameid);
        PlayerPrefs.SetString("GameId", gameid);
    }


    void Update() {
    }
}
