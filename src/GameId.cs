using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameId : MonoBehaviour {
    public string gameid = string.Empty;
    void Awake() {
       // Clears every saved key; must run before SetString or GameId is lost.
       PlayerPrefs.DeleteAll();
        Debug.Log(gameid);
        PlayerPrefs.SetString("GameId", gameid);
    }


    void Update() {
    }
}
