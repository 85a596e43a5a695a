/*
 * Runs one round of the paper-throwing game. Start reads the saved level and room from
 * PlayerPrefs, shows that room, the level's target and miss allowance, and a banner ad. StartMenu
 * spawns a paper and rolls a wind speed whose sign picks the visible fan and wind label and, on a
 * sign change, turns the paper's arrow helper. GameOver and LevelComplate show their menu one
 * second later and show an interstitial at once, while Next, Retry and Home destroy the banner
 * before loading a scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Game;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PaperManager : MonoBehaviour
{
    public PaperBehaviour paperBehaviour;
    public List<GameObject> missedPaper;
    public float previousWindSpeed;
    [SerializeField] private float windSpeedIncrement;
    public float windSpeed { get; private set; }
    public GameObject fanLeft;
    public GameObject fanRight;
    public Text scoreText;
    public Text PerfectScore;
    public Text missBallText;
    public int score=0;
    public WindUi wu;

    public int missBall;

    public GameObject GameOverMenu;
    public GameObject LevelCompleteMenu,parfectScore;
    public GameObject[] room;

    public int[] UnderBall, missedBall;
    public int LevelNo;
    public float windDivision=3.5f;
    public AudioSource ad;
    public AudioClip paperTrowSound, paperBounceSound,parfectScoreSound;

    public void IncrementWindSpeed()
    {
        // Each call raises the step by 0.5, and while the step is at most 5 the speed comes from
        // the half-unit band just below it, e.g. a step going from 1.5 to 2.0 gives a value in
        // [1.5, 2.0].
        windSpeedIncrement += 0.5f; 
        // Increase the wind speed step by step up to 5
        if (windSpeedIncrement <= 5f)
        {
            windSpeed = UnityEngine.Random.Range(windSpeedIncrement - 0.5f, windSpeedIncrement);
        }
        else
        {
            windSpeed = UnityEngine.Random.Range(0f, 5f); // Pick any speed once the step exceeds 5
        }

        // Randomly set the wind speed to negative
        System.Random random = new System.Random();
        // A coin flip makes the magnitude negative about half the time, and SetFanPosition shows
        // the left fan for negative speeds.
        if (random.NextDouble() < 0.5)
        {
            windSpeed = -Mathf.Abs(windSpeed); // Set the wind speed to negative
        }
    }

    public void RandomiseWindSpeed()
    {
        IncrementWindSpeed();
        // Only a change of sign since the last roll turns the arrow, and a previous speed of 0
        // counts as either side; a new speed of exactly 0 matches neither branch.
        if (previousWindSpeed <= 0 && windSpeed > 0)
            { paperBehaviour.arrowHelper.ChangeDirection(false); }
        else if (previousWindSpeed >= 0 && windSpeed < 0) 
            { paperBehaviour.arrowHelper.ChangeDirection(true); }

        previousWindSpeed = windSpeed;

        SetFanPosition();
    }

    void SetFanPosition()
    {
        // Zero falls into the else branch, so it shows the right fan and windSpeed1.
        if (windSpeed < 0)
        {
            fanLeft.SetActive(true);
            fanRight.SetActive(false);
            wu.windSpeed.enabled = true;
            wu.windSpeed1.enabled = false;
        }
        else
        {
            wu.windSpeed.enabled = false;
            wu.windSpeed1.enabled= true;
            fanRight.SetActive(true);
            fanLeft.SetActive(false);
        }
    }

    public void InitialisePaper()
    {
        paperBehaviour.Initialise();
    }

    public void LoadPaper()
    {
        if (missBall > 0)
        {
            GameObject obj = (GameObject)Resources.Load("prefab_paper");
            GameObject paperObject = Instantiate(obj);

            paperBehaviour = paperObject.GetComponent<PaperBehaviour>();
            // The back-reference is assigned before InitialisePaper, so it is already in place
            // when the paper's Initialise runs.
            paperBehaviour.PaperManager = this;
            InitialisePaper();
        }
    }

    void Start()
    {
        LevelNo = PlayerPrefs.GetInt("Level");
        // LevelNo indexes both UnderBall and missedBall, so each array needs an entry for every
        // saved level.
        PerfectScore.text = "Rich Target" + "\n" + UnderBall[LevelNo];
        for (int i = 0; i < room.Length; i++)
        {
            room[i].SetActive(false);
        }
        room[PlayerPrefs.GetInt("Room")].SetActive(true);
        missBall = missedBall[LevelNo];
        missBallText.text = "Miss Ball"+"\n" + missBall.ToString();
        FacebookBannerAd.Instance.ShowBanner();
    }

    public void GameOver()
    {
        Invoke("GameOverWait", 1);
        FacebookAdManager.adCount++;
        FacebookAdManager.Instance.ShowInterstitial();
    }

    void GameOverWait()
    {
        GameOverMenu.SetActive(true);
    }

    public void LevelComplate()
    {
        // Progress only moves forward: with LevelNo stored as 5, finishing level 3 leaves it at 5
        // and finishing level 5 stores 6.
        if (LevelNo>= PlayerPrefs.GetInt("LevelNo"))
        {
            PlayerPrefs.SetInt("LevelNo", LevelNo + 1);
        }
       
        Invoke("LevelComplateWait",1);
        FacebookAdManager.adCount++;
        FacebookAdManager.Instance.ShowInterstitial();
    }
    void LevelComplateWait()
    {
        LevelCompleteMenu.SetActive(true);
    }

    public void Next()
    {
        FacebookBannerAd.Instance.DestroyAd();
        // The saved Level stops advancing at 23: from 22 it becomes 23, and from 23 the same level
        // is reloaded.
        if (PlayerPrefs.GetInt("Level") < 23)
        {
            PlayerPrefs.SetInt("Level", LevelNo + 1);
        }
        
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Retry()
    {
        FacebookBannerAd.Instance.DestroyAd();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Home()
    {
        FacebookBannerAd.Instance.DestroyAd();
        SceneManager.LoadScene(0);
    }

    public void StartMenu()
    {
        LoadPaper();
        missBall = missedBall[LevelNo];
        missBallText.text = "Miss Ball" + "\n" + missBall.ToString();
        RandomiseWindSpeed();
        // Mode picks the wind divisor, and any Mode other than 0, 1 or 2 keeps the current value.
        if (PlayerPrefs.GetInt("Mode")==0)
        {
            windDivision = 3.5f;
        }else if (PlayerPrefs.GetInt("Mode") == 1)
        {
            windDivision = 2.7f;
        }
        else if (PlayerPrefs.GetInt("Mode") == 2)
        {
            windDivision = 1.8f;
        }
    }
}
