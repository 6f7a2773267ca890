/*
 * Runs a vehicle picker scene. It spawns one copy of every prefab in vehicleList at spawnpoint,
 * shows only the copy at activeObjectIdx, and lets the player step through the vehicles, buy
 * locked ones with saved earnings, and go on to level selection. Ownership, money and the choice
 * all live in PlayerPrefs: a key named Vehicle plus a number holds 1 when owned, TotalEarning
 * holds cash, and ActiveIndex carries the choice between scenes. Start must run Create before any
 * navigation, because every index lookup goes into Spawnablevehicle. Update polls the saved keys
 * each frame, recomputes isLocked and switches the lock, buy and play controls to match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
    [Header("*** Vehicle Selection Menu ***")]
    public Text totalEarningTxt, vehiclePrice, TotalXpTxt;
    public GameObject playButton, Lock, BuyButton, LoadingPanel, insuficientCash;
    public Button leftButton, rightButton;
    /// <summary>
    /// vehicleList holds prefabs; Specifications and vehiclesPrice are read with the same index, so
    /// each needs at least as many entries as vehicleList.
    /// </summary>
    public GameObject[] vehicleList, Specifications;
    /// <summary>
    /// Filled by Create in vehicleList order, so position i is the spawned copy of vehicleList[i].
    /// </summary>
    public List<GameObject> Spawnablevehicle;
    public Transform spawnpoint;
    bool isLocked;
    /// <summary>
    /// Static, so other scripts can read the current choice; NextVehicle, PreviousVehicle and
    /// SelectVehicle keep it equal to vehicleindex.
    /// </summary>
    public static int activeObjectIdx = 0;
    int vehicleindex;
    public static VehicleSelection Vehical_Select_inst = null;
    /// <summary>
    /// Set to this instance in Start.
    /// </summary>
    public static VehicleSelection vehical_Instence = null;
    public bool vehical_index = true;
    /// <summary>
    /// Price per vehicle index, shown with a dollar sign and subtracted from TotalEarning on
    /// purchase.
    /// </summary>
    public int[] vehiclesPrice;
    int RestVehicalActiveIndex;

    [HideInInspector]
    public int TotalXpGet;
    void Awake()
    {
        // Runs on every load, so index 0 always counts as owned.
        PlayerPrefs.SetInt("Vehicle1", 1);
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("Unloicked level Value" + PlayerPrefs.GetInt("UnlockedLevel"));
        Debug.Log("seletected level value "+ PlayerPrefs.GetInt("Selected_Levels"));
        Time.timeScale = 1;
        vehical_Instence = this;
        Create();
        // GetInt returns 0 for a key that was never saved, so a first run starts on the first
        // vehicle.
        activeObjectIdx = PlayerPrefs.GetInt("ActiveIndex");
        vehicleindex = activeObjectIdx;
         // Create must have run just above, otherwise the list would have no entry at this index.
         Spawnablevehicle[activeObjectIdx].gameObject.SetActive(true);
        AudioListener.volume = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        isLocked = false;
        // Same pair of calls as in Update, so the controls are correct from the first frame.
        setLocks();
        LockFree();
    }

    void Update()
    {
        // Runs every frame, so a purchase or a change to the saved keys shows up on the next frame
        // without any extra call.
        if (isLocked)
        {
            Lock.gameObject.SetActive(true);
            BuyButton.gameObject.SetActive(true);
            playButton.SetActive(false);
        }
        else
        {
            Lock.gameObject.SetActive(false);
            BuyButton.gameObject.SetActive(false);
            playButton.SetActive(true);
        }
        totalEarningTxt.text = " " + PlayerPrefs.GetInt("TotalEarning");
        TotalXpTxt.text = " " + PlayerPrefs.GetInt("Total_XP");
        // LockFree assigns isLocked in every branch, so after this pair it decides the flag: false
        // only when the key for the current index holds 1. Example: index 3 with Vehicle4 = 1
        // gives false; index 3 with Vehicle4 = 0, or any index above 10, gives true.
        setLocks();
        LockFree();
    }

    /// <summary>
    /// Tests the saved key for activeObjectIdx against 0, walking indices 0 to 10 in order; an
    /// index with no match leaves isLocked false.
    /// </summary>
    void setLocks()
    {
        if (activeObjectIdx == 0 && (PlayerPrefs.GetInt("Vehicle1") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 1 && (PlayerPrefs.GetInt("Vehicle2") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 2 && (PlayerPrefs.GetInt("Vehicle3") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 3 && (PlayerPrefs.GetInt("Vehicle4") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 4 && (PlayerPrefs.GetInt("Vehicle5") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 5 && (PlayerPrefs.GetInt("Vehicle6") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 6 && (PlayerPrefs.GetInt("Vehicle6") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 7 && (PlayerPrefs.GetInt("Vehicle7") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 8 && (PlayerPrefs.GetInt("Vehicle8") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 9 && (PlayerPrefs.GetInt("Vehicle9") == 0))
        {
            isLocked = true;
        }
        else if (activeObjectIdx == 10 && (PlayerPrefs.GetInt("Vehicle10") == 0))
        {
            isLocked = true;
        }
        else
        {
            isLocked = false;
        }
    }
    /// <summary>
    /// The reverse test: a key value of 1 clears the lock, while any other value, a missing key or
    /// an index outside 0 to 10 sets it.
    /// </summary>
    void LockFree()
    {
        if (activeObjectIdx == 0 && (PlayerPrefs.GetInt("Vehicle1") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 1 && (PlayerPrefs.GetInt("Vehicle2") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 2 && (PlayerPrefs.GetInt("Vehicle3") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 3 && (PlayerPrefs.GetInt("Vehicle4") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 4 && (PlayerPrefs.GetInt("Vehicle5") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 5 && (PlayerPrefs.GetInt("Vehicle6") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 6 && (PlayerPrefs.GetInt("Vehicle7") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 7 && (PlayerPrefs.GetInt("Vehicle8") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 8 && (PlayerPrefs.GetInt("Vehicle9") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 9 && (PlayerPrefs.GetInt("Vehicle10") == 1))
        {
            isLocked = false;
        }
        else if (activeObjectIdx == 10 && (PlayerPrefs.GetInt("Vehicle11") == 1))
        {
            isLocked = false;
        }
        else
        {
            isLocked = true;
        }
    }
    public void Create()
    {
        // Each call appends one new copy per prefab, all placed at spawnpoint, so the list grows
        // by vehicleList.Length per call.
        for (int i = 0; i < vehicleList.Length; i++)
        {
            Spawnablevehicle.Add(Instantiate(vehicleList[i], spawnpoint.position, spawnpoint.rotation));
        }
    }
    public void PlayButton()
    {


        // Play runs 2 seconds later and is found by name through Invoke, so renaming Play would
        // stop this call without a compile error.
        Invoke("Play", 2f);

    }

    public void Play()
    {
        // Reads isLocked as last set by Update, so a vehicle bought since then counts as unlocked
        // only after a frame has passed.
        if (!isLocked)
        {
            // The loading panel is shown only when the next scene loads.
            LoadingPanel.SetActive(true);
            // Saved before the scene change so that later scenes can read the selection.
            PlayerPrefs.SetInt("ActiveIndex", activeObjectIdx);
            SceneManager.LoadScene("Level_Selection");
        }

        else
        {
            // A locked vehicle turns the play press into a purchase attempt.
            ShowDialogs();
        }
    }

    void OnDisable()
    {

    }
    public void NextVehicle()
    {

        vehicleindex++;
        activeObjectIdx = vehicleindex;
        // Clamps at the last prefab: with 5 prefabs, index 4 becomes 5 and is pulled back to 4.
        if (vehicleindex > vehicleList.Length - 1)
        {
            vehicleindex = vehicleList.Length - 1;
            activeObjectIdx = vehicleindex;
        }
        // Hides every spawned copy, then shows only the selected one.
        for (int i = 0; i < Spawnablevehicle.Count; i++)
        {
            Spawnablevehicle[i].gameObject.SetActive(false);
        }
        Spawnablevehicle[activeObjectIdx].gameObject.SetActive(true);

        for (int i = 0; i < Specifications.Length; i++)
        {
            Specifications[i].gameObject.SetActive(false);
        }
        Specifications[activeObjectIdx].gameObject.SetActive(true);
        vehiclePrice.text = "$" + vehiclesPrice[activeObjectIdx].ToString();
        leftButton.gameObject.SetActive(true);
        // Only index 4 hides the right button; any forward step shows the left button again.
        if (activeObjectIdx == 4)
        {
            rightButton.gameObject.SetActive(false);
        }
    }


    public void PreviousVehicle()
    {

        vehicleindex--;
        activeObjectIdx = vehicleindex;
        // Clamps at the first vehicle: index 0 becomes -1 and is pulled back to 0.
        if (vehicleindex < 0)
        {
            vehicleindex = 0;
            activeObjectIdx = vehicleindex;
        }

        for (int i = 0; i < Spawnablevehicle.Count; i++)
        {
            Spawnablevehicle[i].gameObject.SetActive(false);
        }
        Spawnablevehicle[activeObjectIdx].gameObject.SetActive(true);

        for (int i = 0; i < Specifications.Length; i++)
        {
            Specifications[i].gameObject.SetActive(false);
        }
        Specifications[activeObjectIdx].gameObject.SetActive(true);
        vehiclePrice.text = "$" + vehiclesPrice[activeObjectIdx].ToString();
        // Any backward step makes a forward step possible again; reaching index 0 hides the left
        // button below.
        rightButton.gameObject.SetActive(true);
        Debug.Log("active car index "+ activeObjectIdx);
        if (activeObjectIdx == 0)
        {
            leftButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// This changes the visible model, activeObjectIdx and vehicleindex. The specification panel
    /// and the price text keep their previous values.
    /// </summary>
    public void SelectVehicle(int _index)
    {
        activeObjectIdx = _index;
        vehicleindex = _index;
        // Loops to vehicleList.Length over Spawnablevehicle, which relies on Create having filled
        // at least that many entries; _index is not range checked.
        for (int i = 0; i < vehicleList.Length; i++)
        {
            Spawnablevehicle[i].gameObject.SetActive(false);
        }
        Spawnablevehicle[_index].gameObject.SetActive(true);
    }

    void MakeLevelInteractable()
    {
    }

    /// <summary>
    /// Buys the vehicle at indices 1 to 9 when its key is still 0 and TotalEarning covers that
    /// index's price, by subtracting the price and setting the key to 1. The isLocked value written
    /// here is replaced on the next frame, when Update recomputes it from the saved key.
    /// </summary>
    public void ShowDialogs()
    {
        if (activeObjectIdx == 1 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle2") == 0))
        {
            // Example: TotalEarning 5000 at index 2, with a price of 3000 and Vehicle3 = 0, leaves
            // TotalEarning 2000 and Vehicle3 = 1.
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle2", 1);
            isLocked = true;
        }
        else if (activeObjectIdx == 2 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle3") == 0))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle3", 1);
            isLocked = true;
        }
        else if (activeObjectIdx == 3 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle4") == 0))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle4", 1);
            isLocked = true;
        }
        else if (activeObjectIdx == 4 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle5") == 0))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle5", 1);
            isLocked = true;
        }
        else if (activeObjectIdx == 5 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle6") == 0))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle6", 1);
            isLocked = true;
        }
        
        else if (activeObjectIdx == 6 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle7") == 0))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle7", 1);
            isLocked = true;
        }
        else if (activeObjectIdx == 7 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle8") == 0))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle8", 1);
            isLocked = true;
        }
        else if (activeObjectIdx == 8 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle9") == 0))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle9", 1);
            isLocked = true;
        }
        else if (activeObjectIdx == 9 && (PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrice[activeObjectIdx]) && (PlayerPrefs.GetInt("Vehicle10") == 0))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - vehiclesPrice[activeObjectIdx]);
            PlayerPrefs.SetInt("Vehicle10", 1);
            isLocked = true;
        }
        else
        {
            // Every other case shows the insufficient cash panel for 2.5 seconds, including index
            // 0, index 10, an owned vehicle or too little cash.
            insuficientCash.SetActive(true);
            // Wait is also called by name and hides the panel again.
            Invoke("Wait", 2.5f);
        }
    }
    void Wait()
    {
        insuficientCash.SetActive(false);
    }
    public void BAckToMainMenu()
    {
        // Loads by scene name, so a scene named MainMenu must be in the build's scene list.
        SceneManager.LoadScene("MainMenu");
    }
}
