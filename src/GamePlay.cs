/*
 * Runs a level-based farming driving game in one scene. Start hides every optional object and
 * reads the saved level. Each frame, Update saves the score, then applies the setup block for the
 * saved level once, gated by isPlaying. It also advances the timer, health bar and mission text,
 * and watches static flags that the timer coroutines and other scripts raise. Completing a level
 * clears the scene and writes the next level number, so the next Update sets up the new level
 * without reloading. The levels form three groups of seven (1–7, 8–14, 15–21) that reuse the same
 * vehicles, cameras and panels in the same order.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {


    /// <summary>
    /// Vehicles and cameras are parallel arrays: slot n of each belongs to the same vehicle, and
    /// the level code enables them in pairs for slots 0 to 6. The completion camera lives at
    /// cameras[7].
    /// </summary>
    public GameObject[] Vehicles;
    public GameObject[] cameras;
    public int curLevel;
    public GameObject LevelComplete;
    /// <summary>
    /// Static, like the other static flags here, so it is shared by every instance and keeps its
    /// value across scene reloads. It is raised by AnimateCamera and cleared only inside
    /// TimeScaleZero.
    /// </summary>
    public static bool LevelCompleteTrig=false;
    public GameObject LevelFailed;
    public static bool Seedings;
    /// <summary>
    /// Update clears this as soon as it handles it, so the failed branch in TimeScaleZero runs only
    /// if the flag is set again before that coroutine wakes.
    /// </summary>
    public static bool LevelFailedTrig;
    public GameObject silloPanel;

    public static bool BuyingSeeds;
    public static bool isSellEgg;

    public GameObject waterParticles;
    public GameObject sprayParticles;
    public static bool gettingSeeds;
    public static bool levelUp;

    public GameObject wheat;
    public GameObject corn;
    public GameObject canola;

    /// <summary>
    /// Held in memory and written to PlayerPrefs "Score" on every Update, so the saved value never
    /// lags the live one by more than a frame.
    /// </summary>
    public static int Score;
    public Text score;
    public GameObject trolly;


    public RCCCarControllerV2 controller;
    private int vehicleIndex1 = -1;
   
    /// <summary>
    /// Start adds to this static value, so the total carries across scene reloads. MissionCompleted
    /// sets it to 0 and MissionFailed sets it to 500.
    /// </summary>
    public static float timeLeft;
    private int min;
    private float sec;
    public Text remTime;
    private int wholeSeconds;
    public Text levelFailedScore;
    public Text levelUpScore;
    public GameObject pausePanel;
    public GameObject exitPanel;
    public GameObject[] parkings;
    /// <summary>
    /// Start walks landColliders and farmColliders with one shared index, so farmColliders must be
    /// at least as long as landColliders.
    /// </summary>
    public GameObject[] landColliders;
    public GameObject[] farmColliders;
    /// <summary>
    /// Each level's task panel sits at a fixed slot (0, 6, 7, 8, 9, 10, 11). Slot 1 is shown after
    /// levels 7, 14 and 21, slot 2 on failure, and StartGame also closes slot 3.
    /// </summary>
    public GameObject[] instructionPanels;
    /// <summary>
    /// Index of the instruction panel now shown; StartGame and MissionCompleted use it to close
    /// that panel.
    /// </summary>
    private int index;

    /// <summary>
    /// Slot in Vehicles of the vehicle the player drives; freezing, completion and failure all act
    /// on this slot.
    /// </summary>
    public int vehicleIndex;
    private int parkingIndex1;
    private int parkingIndex2;

    public Pillow pillow;
    public GameObject waterColliders;
    public GameObject waterColliders_12;
    public GameObject waterColliders_19;
    public bool levelIn = true;
    /// <summary>
    /// True means the current level's setup block in Update has not run yet. Each block sets it
    /// false so it runs once, and MissionCompleted or a failure sets it true so setup runs again.
    /// </summary>
    private bool isPlaying = true;


    /// <summary>
    /// Each true value costs one quarter of the health bar in Update and is then cleared, so one
    /// raise counts as exactly one hit.
    /// </summary>
    public static bool damage;
    public Image progressBar;
    private float vehicleSpeed;
    /// <summary>
    /// Mission progress in percent. Update shows it floored with a "%" suffix, and a harvest hit at
    /// 100 or more starts the completion sequence.
    /// </summary>
    public static float mission;

    public GameObject[] directions;
    public Transform harvestorPosition;
    public GameObject sillo1;
    public GameObject sillo2;

    public Text txtMission;

    public GameObject[] switchCamera;

    public GameObject Market;

    public Transform vehiclePosition;
    public Transform shoppingPosition;

    public GameObject arrow;

    public allAds allAdsObj;

	public bool adsOff;
	public Canvas rccCanvas;

    public Transform rotatingCam;
	private int harvestingScore;

    /// <summary>
    /// Puts the scene in a known state by hiding every optional object, then uses the saved level
    /// to pick the vehicle slot and instruction panel to show first.
    /// </summary>
    void Start () {
		waterColliders_12.SetActive (false);
		waterColliders_19.SetActive (false);


		// A purchased boost turns off every ad call in this class (here, MissionCompleted and
		// Restart).
		adsOff = GameDataExample.IsBoostPurchased;

		allAdsObj = FindObjectOfType(typeof(allAds)) as allAds;
		if (!adsOff) {
			allAdsObj.showAllAds ("loading");
		}

        Market.SetActive(false);

		for (int i = 0; i < directions.Length; i++) {
			directions [i].gameObject.SetActive (false);
		}


        for (int i = 0; i < switchCamera.Length; i++)
        {
            switchCamera[i].SetActive(false);
        }

        sillo1.SetActive (false);
		sillo2.SetActive (false);
        waterColliders.SetActive(false);

        // Writes the stored score back, or 1500 if none exists, so the key always exists before
        // Score is read from it.
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 1500));
        Score = PlayerPrefs.GetInt("Score");

        pillow = FindObjectOfType(typeof(Pillow)) as Pillow;

        LevelFailedTrig = false;
        LevelFailed.SetActive(false);
       
        waterParticles.SetActive(false);
        sprayParticles.SetActive(false);

        silloPanel.SetActive(false);

        pausePanel.SetActive(false);

        for (int i = 0; i < parkings.Length; i++)
        {
            parkings[i].SetActive(false);
        }

        // Land and farm colliders share this loop index.
        for (int i = 0; i < landColliders.Length; i++)
        {
            landColliders[i].SetActive(false);
            farmColliders[i].SetActive(false);
        }


        for (int i = 0; i < instructionPanels.Length; i++)
        {
            instructionPanels[i].SetActive(false);
        }

        wheat.SetActive(false);
        corn.SetActive(false);
        canola.SetActive(false);
        trolly.SetActive(false);

        // Time.deltaTime in Start is the previous frame's length, so this adds only a small amount
        // to the static total.
        timeLeft += Time.deltaTime;

        Time.timeScale = 1;

		// A missing "Levels" key reads as 0, which takes the else branch and starts level 1.
		curLevel = PlayerPrefs.GetInt ("Levels");
		LevelComplete.SetActive (false);
		for (int i = 0; i < Vehicles.Length; i++) {
			Vehicles [i].SetActive (false);
		}

		for (int i = 0; i < cameras.Length; i++) {
			cameras [i].SetActive (false);
		}
        // Cases 2 to 8 set the vehicle slot and panel, then write the level back unchanged. A
        // level above 8 matches no case, which leaves vehicleIndex at its Inspector value and
        // index at 0.
        if (curLevel >1)
        {
			rccCanvas.enabled = true;
            switch (curLevel)
            {
                case 2:
                    vehicleIndex = 1;
                    parkingIndex1 = 0;
                    parkingIndex2 = 1;
                    index = 7;
                    instructionPanels[index].SetActive(true);
                    PlayerPrefs.SetInt("Levels", 2);
                    curLevel = PlayerPrefs.GetInt("Levels");
                    break;
                case 3:
                    vehicleIndex = 2;
                    parkingIndex1 = 2;
                    parkingIndex2 = 1;

                    index = 8;
                    instructionPanels[index].SetActive(true);
                    PlayerPrefs.SetInt("Levels", 3);
                    curLevel = PlayerPrefs.GetInt("Levels");
                    break;
                case 4:
                    vehicleIndex = 3;
                    index = 10;
                    instructionPanels[index].SetActive(true);
                    PlayerPrefs.SetInt("Levels", 4);
                    curLevel = PlayerPrefs.GetInt("Levels");
                    break;
                case 5:
                    vehicleIndex = 4;
                    index = 9;
                    instructionPanels[index].SetActive(true);
                    PlayerPrefs.SetInt("Levels", 5);
					curLevel = PlayerPrefs.GetInt("Levels");


                    break;
                case 6:
                    vehicleIndex = 5;
                    index = 6;
                    instructionPanels[index].SetActive(true);
                    PlayerPrefs.SetInt("Levels", 6);
                    curLevel = PlayerPrefs.GetInt("Levels");
                    break;
                case 7:
                    vehicleIndex1 = 5;
                    vehicleIndex = 6;
                    index = 11;
                    parkingIndex1 = 4;
                    instructionPanels[index].SetActive(true);
                    PlayerPrefs.SetInt("Levels", 7);
                    curLevel = PlayerPrefs.GetInt("Levels");
                    break;
                case 8:
                    index = 0;
                    instructionPanels[index].SetActive(true);
                    PlayerPrefs.SetInt("Levels", 8);
                    curLevel = PlayerPrefs.GetInt("Levels");
                    break;
            }    
        }
        else
        {
            // Covers level 1 and any value below it, and normalises the saved level to 1.
            index = 0;
            vehicleIndex = 0;
            instructionPanels[index].SetActive(true);
            PlayerPrefs.SetInt("Levels", 1);
            curLevel = PlayerPrefs.GetInt("Levels");
        }

        // Turns off the chosen vehicle's own "Camera" child so a level camera from cameras is
        // used. Update turns it back on when the mission reaches 100.
        Vehicles[vehicleIndex].transform.FindChild("Camera").gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits the given scaled seconds before raising LevelCompleteTrig, giving the vehicle camera
    /// time to show the finish before the completion logic runs.
    /// </summary>
    IEnumerator AnimateCamera(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        LevelCompleteTrig = true;

    }                   
                 

    


   
    /// <summary>
    /// Order matters here. Score and engines come first; then the completion and failure handlers,
    /// which may return early; then per-level setup, timers, health and input. An early return
    /// skips everything below it for that frame.
    /// </summary>
    void Update () {
		curLevel = PlayerPrefs.GetInt ("Levels");
        // Saving every frame is what keeps all three score labels equal to the live score.
        PlayerPrefs.SetInt("Score", Score);
        string savedScore = PlayerPrefs.GetInt("Score").ToString();
        score.text = PlayerPrefs.GetInt("Score").ToString();
        levelFailedScore.text = savedScore;
        levelUpScore.text = savedScore;




      




        // Keeps the engine of every active vehicle running, even if other code switched it off.
        for (int i = 0; i < Vehicles.Length; i++)
        {
            if (Vehicles[i].activeSelf)
            {
                Vehicles[i].GetComponent<RCCCarControllerV2>().engineRunning = true;

            }
        }

       // Each raised aho flag adds one point and is then cleared, so one raise scores exactly
       // once.
       if (collision.aho)
       {
           Score++;

		    harvestingScore ++;
            score.text = Score.ToString();
            PlayerPrefs.SetInt("Score", Score);
            collision.aho = false;

            // For example, with mission at 100 the harvester camera at slot 5 is dropped, the
            // vehicle's own camera returns, and two seconds later LevelCompleteTrig rises.
            if (mission >= 100)
            {
                cameras[5].SetActive(false);
                Vehicles[vehicleIndex].transform.FindChild("Camera").gameObject.SetActive(true);
   
                StartCoroutine(AnimateCamera(2f));



            }

        }

        // The flag stays set until TimeScaleZero clears it three seconds later. So this block runs
        // on every frame of that wait, each run starts another TimeScaleZero, and only the first
        // to wake finds the flag still set.
        if(LevelCompleteTrig)
        {

            sec = 0;
            min= 0;
           
               mission = 0;
         
            timeLeft = 0;

            progressBar.fillAmount = 1;
            // When LiftTrolly reports a sale, completion is only scheduled, and the rest of Update
            // is skipped this frame.
            if (LiftTrolly.wheat_sell)
            {
                StartCoroutine(TimeScaleZero(3));
                return;

            }
            else 
            {
                for (int i = 0; i < farmColliders.Length; i++)
                {
                    farmColliders[i].SetActive(true);
                }

                ArrowScript.count = 0;
              ArrowScript.changed = false;

                // The two ranges together cover levels 8 to 21, which freeze the tracked vehicle.
                // Levels up to 7 freeze Vehicles[curLevel - 1] instead; level 3, for example,
                // freezes slot 2.
                if ((curLevel >= 8 && curLevel <= 14) || (curLevel >= 15 && curLevel <= 21)) 
                {
                    Vehicles[vehicleIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    StartCoroutine(TimeScaleZero(3));

                }
                else
                {
                    Vehicles[curLevel - 1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    StartCoroutine(TimeScaleZero(3));
                }

            }
       

        }

        // Resets the bar to full green and freezes the vehicle, then shows the failure panel.
        // Setting isPlaying makes the level's setup block run again on the next frame.
        if (LevelFailedTrig)
        {
           
			LevelFailedTrig = false;
			mission = 0;
			progressBar.fillAmount = 1;
            progressBar.color = Color.green;
            isPlaying = true;
            Vehicles[vehicleIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            instructionPanels[2].SetActive(true);
            return;

        }
       
        // Levels 1 to 7 use the first land collider set; the later groups enable their own sets
        // inside their setup blocks.
        if ((curLevel >= 1) && (curLevel <= 7))
        {
            landColliders[0].SetActive(true);

        }



        // This crop visibility is set again every frame for levels 6, 13 and 20, after the setup
        // blocks below have run once.
        if (curLevel == 6)
        {
            wheat.SetActive(true);
            corn.SetActive(false);
            canola.SetActive(false);

        }

        else if (curLevel == 13)
        {
            wheat.SetActive(false);
            corn.SetActive(true);
            canola.SetActive(false);

        }
        else if (curLevel == 20)
        {

            wheat.SetActive(false);
            corn.SetActive(false);
            canola.SetActive(true);

        }




        // Each group of seven maps onto switchCamera slots 0 to 6; level 10, for example, enables
        // switchCamera[10 - 8], which is slot 2.
        if (curLevel <= 7)
        {
            switchCamera[curLevel - 1].SetActive(true);
        }
        else if (curLevel >= 8 && curLevel <= 14)
        {
            switchCamera[curLevel - 8].SetActive(true);
        }
        else if (curLevel >= 15 && curLevel <= 21)
        {
            switchCamera[curLevel - 15].SetActive(true);
        }


        // Level 1 uses vehicle slot 0 and its camera, direction 0 and the water colliders.
        if (curLevel == 1 && isPlaying)
        {
			rccCanvas.enabled = true;
            mission = 0;

            cameras[0].SetActive(true);
			directions [0].gameObject.SetActive (true);

            waterColliders.SetActive(true);


            isPlaying = false;
			vehicleIndex = 0;

            index = 0;
            instructionPanels[index].SetActive(true);
            Vehicles[0].SetActive(true);

        }

        // Swaps vehicle and camera 0 for slot 1, opens the market, and shows parking spots 0 and
        // 1.
        if (curLevel == 2 && isPlaying)
        {
			rccCanvas.enabled = true;

            Market.SetActive(true);
            cameras[0].SetActive(false);
			Vehicles [0].SetActive (false);
            mission = 0;

            directions[0].gameObject.SetActive(false);
			directions [1].gameObject.SetActive (true);

			cameras [0].SetActive (false);
			cameras [1].SetActive (true);
			Vehicles [1].SetActive (true);

			Time.timeScale = 1;
			vehicleIndex = 1;
			parkingIndex1 = 0;
			parkingIndex2 = 1;

			index = 7;
			instructionPanels [index].SetActive (true);

            isPlaying = false;
			vehicleIndex = 1;
			parkings [0].SetActive (true);
			parkings [1].SetActive (true);
        }

        // Moves to vehicle slot 2 with parking spots 1 and 2, and raises BuyingSeeds for other
        // scripts.
        if (curLevel == 3 && isPlaying)
        {
			rccCanvas.enabled = true;

            Market.SetActive(true);
            mission = 0;

            directions[1].gameObject.SetActive(false);
			directions [2].gameObject.SetActive (true);

			cameras [1].SetActive (false);
			cameras [2].SetActive (true);
			Vehicles [2].SetActive (true);
			parkings [1].SetActive (true);
			parkings [2].SetActive (true);
			Time.timeScale = 1;
			Vehicles [1].SetActive (false);


            index = 8;
            instructionPanels[index].SetActive(true);

            isPlaying = false;
            levelIn = false;
			vehicleIndex = 2;
			BuyingSeeds = true;
        }

        // Moves to vehicle slot 3 on farm collider 4 and switches the shared flags from buying
        // seeds to seeding.
        if (curLevel == 4 && isPlaying)
        {
			rccCanvas.enabled = true;
            isPlaying = false;
            mission = 0;

            directions[2].gameObject.SetActive(false);
            directions[0].SetActive(true);

            farmColliders[4].SetActive(true);

            cameras[2].SetActive(false);
			cameras [3].SetActive (true);
			Vehicles [3].SetActive (true);
			vehicleIndex = 3;
            index = 10;
            Time.timeScale = 1;
            instructionPanels[index].SetActive(true);

            Seedings = true;
            BuyingSeeds = false;
        }

       


        // The water colliders are enabled on every frame of level 5; only the vehicle and camera
        // swap is gated by isPlaying.
        if (curLevel == 5)
        {
            waterColliders.SetActive(true);
           

            if (isPlaying)
            {
                mission = 0;

                directions[0].SetActive(true);

                farmColliders[4].SetActive(true);
                Vehicles[3].SetActive(false);
                waterParticles.SetActive(false);

                cameras[3].SetActive(false);
				cameras [4].SetActive (true);
				Vehicles [4].SetActive (true);
                isPlaying = false;

				vehicleIndex = 4;
                index = 9;

                Time.timeScale = 1;
                instructionPanels[index].SetActive(true);
            }

        }


		// Re-enables the assigned controller before bringing up vehicle slot 5 and its camera.
		// Level 7 disables that controller again.
		if (curLevel == 6 && isPlaying) {

			mission = 0;

			directions [0].SetActive (true);

			corn.SetActive (true);


			controller.enabled = true;
			controller.engineRunning = true;


			Vehicles [4].SetActive (false);
			cameras [4].SetActive (false);

			cameras [5].SetActive (true);
			Vehicles [5].SetActive (true);

			isPlaying = false;


			vehicleIndex = 5;
			index = 6;

			Time.timeScale = 1;
			instructionPanels [index].SetActive (true);
			wheat.SetActive (true);

		}

		// Vehicle slot 6's engine is forced on every frame of level 7, in addition to the general
		// loop above.
		if (curLevel == 7) {
			Vehicles [6].GetComponent<RCCCarControllerV2> ().engineRunning = true;

			if (isPlaying) {
				mission = 0;

                Market.SetActive(true);

				directions [6].SetActive (true);

				Time.timeScale = 1;


				isPlaying = false;

				vehicleIndex = 6;
				index = 11;
				instructionPanels [index].SetActive (true);


				controller.enabled = false;

				Vehicles [5].SetActive (true);
				Vehicles [6].SetActive (true);
                // Both vehicles are placed at fixed marker transforms: slot 6 at the shopping
                // point and slot 5 at the harvester point.
                Vehicles[6].transform.position = shoppingPosition.position;
                Vehicles[6].transform.rotation = shoppingPosition.rotation;

                Vehicles[5].transform.position = harvestorPosition.position;
                Vehicles[5].transform.rotation = harvestorPosition.rotation;

				// A kinematic rigidbody keeps vehicle slot 5 from being pushed by physics while
				// the player drives slot 6.
				Vehicles [5].GetComponent<Rigidbody> ().isKinematic = true;

				cameras [5].SetActive (false);
				cameras [6].SetActive (true);

				parkings [4].SetActive (true);

			}

		}


        // Levels 8 to 14 repeat the 1 to 7 sequence. Most of them also move the vehicle to
        // vehiclePosition and use land/farm collider set 3/0 with direction 7.
        if (curLevel == 8 && isPlaying)
        {
            isPlaying = false;
            print("curLevel 8");
            mission = 0;

            Time.timeScale = 1;
            directions[6].gameObject.SetActive(false);
            directions[7].gameObject.SetActive(true);

            landColliders[3].SetActive(true);
            farmColliders[0].SetActive(true);
            waterColliders.SetActive(true);
            isPlaying = false;
            vehicleIndex = 0;
            index = 0;
            instructionPanels[index].SetActive(true);

            cameras[6].SetActive(false);
            cameras[0].SetActive(true);

            Vehicles[0].SetActive(true);
            Vehicles[0].transform.position = vehiclePosition.position;
            Vehicles[0].transform.rotation = vehiclePosition.rotation;

        }

        if (curLevel == 9 && isPlaying)
        {
            mission = 0;
            Market.SetActive(true);

            directions[0].gameObject.SetActive(false);
            directions[1].gameObject.SetActive(true);

            cameras[0].SetActive(false);
            cameras[1].SetActive(true);
            Vehicles[1].SetActive(true);

            Time.timeScale = 1;
            vehicleIndex = 1;
            parkingIndex1 = 0;
            parkingIndex2 = 1;

            index = 7;
            instructionPanels[index].SetActive(true);

            isPlaying = false;
            vehicleIndex = 1;
            Vehicles[0].SetActive(false);
            parkings[0].SetActive(true);
            parkings[1].SetActive(true);
        }
        if (curLevel == 10 && isPlaying)
        {
            mission = 0;

            Market.SetActive(true);

            directions[1].gameObject.SetActive(false);
            directions[2].gameObject.SetActive(true);

            cameras[1].SetActive(false);
            cameras[2].SetActive(true);
            Vehicles[2].SetActive(true);
            parkings[1].SetActive(true);
            parkings[2].SetActive(true);
            Time.timeScale = 1;
            Vehicles[1].SetActive(false);


            index = 8;
            instructionPanels[index].SetActive(true);

            isPlaying = false;
            levelIn = false;
            vehicleIndex = 2;
            BuyingSeeds = true;
        }

        // Unlike level 4, this level shows the water particles when it starts.
        if (curLevel == 11 && isPlaying)
        {
            isPlaying = false;
            mission = 0;

            directions[2].gameObject.SetActive(false);
            directions[7].gameObject.SetActive(true);
            waterParticles.SetActive(true);
            landColliders[3].SetActive(true);
            farmColliders[0].SetActive(true);

            cameras[2].SetActive(false);
            cameras[3].SetActive(true);
            Vehicles[3].SetActive(true);
            vehicleIndex = 3;
            index = 10;
            Time.timeScale = 1;
            instructionPanels[index].SetActive(true);

            Seedings = true;
            BuyingSeeds = false;

            Vehicles[3].transform.position = vehiclePosition.position;
            Vehicles[3].transform.rotation = vehiclePosition.rotation;
        }

        // Uses the level-12-only water colliders that Start hid.
        if (curLevel == 12 && isPlaying)
        {
            mission = 0;

            directions[7].gameObject.SetActive(true);
            landColliders[3].SetActive(true);

            waterColliders_12.SetActive(true);

            cameras[3].SetActive(false);
            Vehicles[3].SetActive(false);
            cameras[4].SetActive(true);
            Vehicles[4].SetActive(true);
            isPlaying = false;

            vehicleIndex = 4;
            index = 9;

            Time.timeScale = 1;
            instructionPanels[index].SetActive(true);

            Vehicles[4].transform.position = vehiclePosition.position;
            Vehicles[4].transform.rotation = vehiclePosition.rotation;
        }

        if (curLevel == 13 && isPlaying)
        {
            mission = 0;

            directions[7].SetActive(true);

            corn.SetActive(true);


            cameras[4].SetActive(false);
            Vehicles[4].SetActive(false);
            cameras[5].SetActive(true);
            Vehicles[5].SetActive(true);

            isPlaying = false;


            vehicleIndex = 5;
            index = 6;

            Time.timeScale = 1;
            instructionPanels[index].SetActive(true);

            Vehicles[5].transform.position = vehiclePosition.position;
            Vehicles[5].transform.rotation = vehiclePosition.rotation;
        }

        // Repeats the level 7 layout: controller off, harvester kinematic at its marker, and
        // vehicle slot 6 at the shopping point.
        if (curLevel == 14 && isPlaying)
        {
            mission = 0;

            directions[6].SetActive(true);
            Market.SetActive(true);

            Time.timeScale = 1;


            isPlaying = false;

            vehicleIndex = 6;
            index = 11;
            instructionPanels[index].SetActive(true);


            controller.enabled = false;

            Vehicles[5].SetActive(true);
            Vehicles[6].SetActive(true);

            Vehicles[5].GetComponent<Rigidbody>().isKinematic = true;

            cameras[5].SetActive(false);
            cameras[6].SetActive(true);

            parkings[4].SetActive(true);


            Vehicles[6].transform.position = shoppingPosition.position;
            Vehicles[6].transform.rotation = shoppingPosition.rotation;

            Vehicles[5].transform.position = harvestorPosition.position;
            Vehicles[5].transform.rotation = harvestorPosition.rotation;

        }

        // Levels 15 to 21 repeat the sequence a third time, with farm collider 2, land collider 2
        // at level 18, and direction 8.
        if (curLevel == 15 && isPlaying)
        {
            isPlaying = false;


            mission = 0;
            Time.timeScale = 1;
            directions[6].SetActive(false);
            directions[8].SetActive(true);

            farmColliders[2].SetActive(true);
            waterColliders.SetActive(true);
            isPlaying = false;
            vehicleIndex = 0;
            index = 0;
            instructionPanels[index].SetActive(true);

            cameras[6].SetActive(false);
            cameras[0].SetActive(true);
     

            Vehicles[0].SetActive(true);
            Vehicles[0].transform.position = vehiclePosition.position;
            Vehicles[0].transform.rotation = vehiclePosition.rotation;
            
        }

        if (curLevel == 16 && isPlaying)
        {
            mission = 0;

            directions[8].SetActive(false);
            directions[1].SetActive(true);



            cameras[1].SetActive(true);
            Vehicles[1].SetActive(true);

            Time.timeScale = 1;
            vehicleIndex = 1;
            parkingIndex1 = 0;
            parkingIndex2 = 1;

            index = 7;
            instructionPanels[index].SetActive(true);

            isPlaying = false;
            vehicleIndex = 1;

            cameras[0].SetActive(false);
            Vehicles[0].SetActive(false);

            parkings[0].SetActive(true);
            parkings[1].SetActive(true);
        }
        if (curLevel == 17 && isPlaying)
        {
            mission = 0;
            directions[1].SetActive(false);

            directions[2].SetActive(true);

            cameras[1].SetActive(false);
            Vehicles[1].SetActive(false);

            cameras[2].SetActive(true);
            Vehicles[2].SetActive(true);
            parkings[1].SetActive(true);
            parkings[2].SetActive(true);
            Time.timeScale = 1;

            index = 8;
            instructionPanels[index].SetActive(true);

            isPlaying = false;
            levelIn = false;
            vehicleIndex = 2;
            BuyingSeeds = true;
        }

        // Level 18 places vehicle slot 3 at vehiclePosition, as levels 11 and 12 do.
        if (curLevel == 18 && isPlaying)
        {
            isPlaying = false;
            mission = 0;

            directions[2].SetActive(false);

            directions[8].SetActive(true);
            waterParticles.SetActive(true);
            farmColliders[2].SetActive(true);
            landColliders[2].SetActive(true);

            cameras[2].SetActive(false);
            cameras[3].SetActive(true);
            Vehicles[3].SetActive(true);
            vehicleIndex = 3;
            index = 10;
            Time.timeScale = 1;
            instructionPanels[index].SetActive(true);

            Seedings = true;
            BuyingSeeds = false;

            Vehicles[3].transform.position = vehiclePosition.position;
            Vehicles[3].transform.rotation = vehiclePosition.rotation;
        }

        // Uses the level-19-only water colliders that Start hid.
        if (curLevel == 19 && isPlaying)
        {
            mission = 0;
            directions[8].SetActive(true);

            farmColliders[2].SetActive(true);
            waterColliders_19.SetActive(true);

            cameras[3].SetActive(false);
            Vehicles[3].SetActive(false);
            cameras[4].SetActive(true);
            Vehicles[4].SetActive(true);
            isPlaying = false;

            vehicleIndex = 4;
            index = 9;

            Time.timeScale = 1;
            instructionPanels[index].SetActive(true);

            Vehicles[4].transform.position = vehiclePosition.position;
            Vehicles[4].transform.rotation = vehiclePosition.rotation;
        }

        // This level enables canola and places vehicle slot 5 at the shopping marker and slot 6 at
        // the harvester marker.
        if (curLevel == 20 && isPlaying)
        {
            mission = 0;

            directions[8].SetActive(true);

            canola.SetActive(true);


            cameras[4].SetActive(false);
            Vehicles[4].SetActive(false);
            cameras[5].SetActive(true);
            Vehicles[5].SetActive(true);

            isPlaying = false;


            vehicleIndex = 5;
            index = 6;

            Time.timeScale = 1;
            instructionPanels[index].SetActive(true);

            Vehicles[5].transform.position = shoppingPosition.position;
            Vehicles[5].transform.rotation = shoppingPosition.rotation;

            Vehicles[6].transform.position = harvestorPosition.position;
            Vehicles[6].transform.rotation = harvestorPosition.rotation;

        }

        // Same layout as levels 7 and 14, closing out the third group.
        if (curLevel == 21 && isPlaying)
        {
            mission = 0;
            directions[8].SetActive(false);
            directions[6].SetActive(true);
            Market.SetActive(true);

            Time.timeScale = 1;


            isPlaying = false;

            vehicleIndex = 6;
            index = 11;
            instructionPanels[index].SetActive(true);


            controller.enabled = false;

            Vehicles[5].SetActive(true);
            Vehicles[6].SetActive(true);

            Vehicles[5].GetComponent<Rigidbody>().isKinematic = true;

            cameras[5].SetActive(false);
            cameras[6].SetActive(true);

            parkings[4].SetActive(true);

            Vehicles[6].transform.position = shoppingPosition.position;
            Vehicles[6].transform.rotation = shoppingPosition.rotation;

            Vehicles[5].transform.position = harvestorPosition.position;
            Vehicles[5].transform.rotation = harvestorPosition.rotation;
        }


        // sec counts scaled time; when it reaches 59 whole seconds it resets to 0 and min
        // increases by one.
        sec += Time.deltaTime;
        wholeSeconds = Mathf.FloorToInt(sec);

        if (wholeSeconds == 59)
        {
            sec = 0;

            min++;
        }

        // The label shows interval, which convertToHHMMSS itself advances by Time.deltaTime. Each
        // frame therefore displays the value from before that frame's increment.
        remTime.text = convertToHHMMSS(interval);


        // The bar turns green only above 0.75, so a bar at exactly 0.75 keeps its previous colour.
        if (progressBar.fillAmount > 0.75f)
        {
            progressBar.color = Color.green;
        }

       

       

        // From full, hits take the bar to 0.75, then 0.5 (yellow), then 0.25 (red), then 0, which
        // raises LevelFailedTrig. Four hits fail the level.
        if (damage)
        {
            damage = false;
            progressBar.fillAmount -= 0.25f;

            if (progressBar.fillAmount <= 0.5f)
            {
                progressBar.color = Color.yellow;
            }

            if (progressBar.fillAmount <= 0.25f)
            {
                progressBar.color = Color.red;
            }
            if (progressBar.fillAmount <= 0)
            {
                LevelFailedTrig = true;
            }

        }
        
        // Re-read after the setup blocks, so the level is current for the checks below.
        curLevel = PlayerPrefs.GetInt("Levels");

        // While levelUp is set, the driven vehicle is frozen again every frame.
        if (levelUp)
        {
            Vehicles[vehicleIndex].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }

        // A grill-ready signal from LiftTrolly opens the silo panel once and is consumed here.
        if (LiftTrolly.grillReady)
        {
            silloPanel.SetActive(true);
            LiftTrolly.grillReady = false;
        }

        // GetKey is true on every frame the key is held, so Pause is called repeatedly; each call
        // sets the same state.
        if (Input.GetKey(KeyCode.Escape))
        {
            Pause();
        }


        // Floors before display; 99.9 shows as "99%".
        txtMission.text = Mathf.FloorToInt(mission).ToString() + "%";


    }

    /// <summary>
    /// Accumulates frame time across calls to convertToHHMMSS, and is the value Update passes back
    /// into it.
    /// </summary>
    float interval;
    /// <summary>
    /// Splits seconds into hours, minutes and seconds. For example, 3725 gives "01:02:05" and 75.4
    /// gives "01:15". Hours appear only when nonzero, and the uint casts truncate fractions.
    /// </summary>
    public string convertToHHMMSS(float seconds)
    {
        interval += Time.deltaTime;

        float secs = seconds % 60;

        float minutes = Mathf.Floor((seconds % 3600) / 60);

        float hours = Mathf.Floor(seconds / 3600);

        // Negative input would make the uint casts wrap, so the intended range is zero or more.
        string HH = hours == 0 ? string.Empty : doubleDigitFormat((uint)hours) + ":";

        string MM = minutes > 0 ? doubleDigitFormat((uint)minutes) : "00";

        string SS = secs > 0 ? ":" + doubleDigitFormat((uint)secs) : ":00";

        return HH + MM + SS;
    }


    /// <summary>
    /// Pads values 0 to 9 with a leading zero; larger values print as they are.
    /// </summary>
    private string doubleDigitFormat(uint value)
    {
        if (value > 9)
        {
            return value.ToString();
        }

        return "0" + value.ToString();
    }

    /// <summary>
    /// Closes the current instruction panel and panel 3 and sets time back to normal.
    /// </summary>
    public void StartGame()
    {
        Time.timeScale = 1;

        instructionPanels[index].SetActive(false);
        instructionPanels[3].SetActive(false);

    }

    /// <summary>
    /// Does not change timeScale; it only waits and then dispatches. WaitForSeconds uses scaled
    /// time, so a pause stretches the wait.
    /// </summary>
    IEnumerator TimeScaleZero(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        if (LevelCompleteTrig)
        {
			LevelCompleteTrig = false;
            MissionCompleted();

        }
        else if (LevelFailedTrig)
        {
			LevelFailedTrig = false;
            MissionFailed();

        }
 
        
    }



    public void CloseSilloPanel()
    {
        silloPanel.SetActive(false);

    }




    /// <summary>
    /// Shows the success ad, then clears vehicles, directions, parkings and level cameras before
    /// either ending the group or moving on.
    /// </summary>
    public void MissionCompleted()
    {
		if (!adsOff) {
			allAdsObj.showAllAds ("success");
		}

        instructionPanels[index].SetActive(false);

        for (int i = 0; i < switchCamera.Length; i++)
        {
            switchCamera[i].SetActive(false);
        }
       

        for (int i = 0; i < Vehicles.Length; i++)
        {
            Vehicles[i].SetActive(false);
        }

        for (int i = 0; i < directions.Length; i++)
        {
            directions[i].gameObject.SetActive(false);

        }
        for (int i = 0; i < parkings.Length; i++)
        {
            parkings[i].SetActive(false);
        }


        // The last level of each group of seven shows panel 1 and the completion camera, and the
        // saved level is not advanced here.
        if (curLevel == 7 || curLevel == 14 || curLevel == 21)
        {
            instructionPanels[1].SetActive(true);
            cameras[7].SetActive(true);
        }
        else
        {
            corn.SetActive(false);
            canola.SetActive(false);
            wheat.SetActive(false);

            waterParticles.SetActive(false);
            WaterParticles.isOnLand = false;
            LevelComplete.SetActive(false);
            // For example, finishing level 4 saves 5. Setting isPlaying lets Update run the level
            // 5 setup block on the next frame.
            curLevel++;
            PlayerPrefs.SetInt("Levels", curLevel);
            isPlaying = true;
            curLevel = PlayerPrefs.GetInt("Levels");
            timeLeft = 0;
        }

      


    }

    


    /// <summary>
    /// Only sets the static time total; the failure screen itself is shown from Update.
    /// </summary>
    public void MissionFailed()
    {
        

        
            timeLeft = 500;

            

      
        
        
    }

  

   


    public void ConfirmLevelInstructions()
    {
        
    }
   


  

	/// <summary>
	/// Time scale 0 also stalls the WaitForSeconds coroutines until Resume restores it.
	/// </summary>
	public void Pause()
	{
		Time.timeScale = 0f;
		pausePanel.SetActive (true);
	}

	public void Resume()
	{
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		}

	public void Exit()
	{
		Application.Quit ();
	}

	public void Back()
	{
		exitPanel.SetActive (false);
	}

	/// <summary>
	/// Reloading the active scene runs Start again, which rebuilds the level from the saved
	/// "Levels" value.
	/// </summary>
	public void Restart()
	{
        if (!adsOff)
        {
            allAdsObj.showAllAds("fail");
        }

        // Static fields such as Score, timeLeft and the trigger flags are not reset by the reload.
        Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Saves the next level without reloading; it takes effect through Update's per-level checks or
	/// the next scene load.
	/// </summary>
	public void Next()
	{
		curLevel++;
		PlayerPrefs.SetInt ("Levels", curLevel);
	}
	/// <summary>
	/// Leaves the gameplay scene; progress already written to PlayerPrefs is kept.
	/// </summary>
	public void Home()
	{
		Application.LoadLevel ("MainMenu");
	}



}
