/*
 * Runs the main menu from saved PlayerPrefs values. Start locks level buttons past the saved
 * "LevelNo", shows the saved "TotalScore", applies the saved sound setting and shows a price on
 * each ball not yet bought. The Select methods save a "Ball" index and move to the mode menu when
 * that ball is owned, or otherwise open its purchase panel. The Purchase methods spend score to
 * unlock a ball and select it. Other handlers save mode, room, level and sound choices, and
 * LevelSelect loads scene 1 while filling a progress bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScripts : MonoBehaviour {

    public GameObject SelectionMenu;
    public GameObject ModeMenu;
    public GameObject[] purchaseMenu;
    public GameObject notEnoughMoneyMenu;
    public GameObject SoundOnBtn;
    public GameObject SoundOffBtn;
    public GameObject loadingObj;
    public Image Loadingstatus;
    public Button[] selectionButton;
    public Text[] selectionPrize;
    public Text scoreText;
    public int[] prize;
    int score;
    public Transform LevelSelectionMain;
    public Sprite levelLock;
    Transform[] level;
    int levelNo;
	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        level = new Transform[LevelSelectionMain.childCount];
        for (int i = 0; i < LevelSelectionMain.childCount; i++)
        {
            level[i] = LevelSelectionMain.GetChild(i);
        }
        levelNo = PlayerPrefs.GetInt("LevelNo");
        // Level j stays open while j is no more than the saved LevelNo. With LevelNo 2, levels 0
        // to 2 are playable, and from 3 onward they show the lock sprite, cannot be clicked and
        // hide their first child.
        for (int j = 0; j < level.Length; j++)
        {
            if(j > levelNo)
            {
                level[j].GetComponent<Image>().sprite = levelLock;
                level[j].GetComponent<Button>().interactable = false;
                level[j].GetChild(0).gameObject.SetActive(false);
            }
        }
        score = PlayerPrefs.GetInt("TotalScore"); 
        scoreText.text = score.ToString();

        // Sound 0, the value when unset, means on; 1 means off and pauses the global
        // AudioListener.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundOnBtn.SetActive(true);
            SoundOffBtn.SetActive(false);
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
            SoundOnBtn.SetActive(false);
            SoundOffBtn.SetActive(true);
        }
        // Selection i set to 1 marks buyable ball i as owned, and it maps to Ball i + 1 because
        // Ball 0 is the free paper. selectionPrize and prize need an entry for every
        // selectionButton index. Buttons of unowned balls keep their interactable state as set in
        // the scene.
        for (int i = 0; i < selectionButton.Length; i++)
        {
            if (PlayerPrefs.GetInt("Selection" + i) == 1)
            {
                selectionButton[i].interactable = true;
                selectionPrize[i].enabled = false;
            }
            else
            {
                selectionPrize[i].enabled = true;
                selectionPrize[i].text = prize[i].ToString();
            }
        }
    }

    /// <summary>
    /// The paper, Ball 0, needs no purchase.
    /// </summary>
    public void SelectPaper()
    {
        PlayerPrefs.SetInt("Ball", 0);
        SelectionMenu.SetActive(false);
        ModeMenu.SetActive(true);
    }
    public void SelectApple()
    {
        if (PlayerPrefs.GetInt("Selection" + 0) == 1)
        {
            PlayerPrefs.SetInt("Ball", 1);
            SelectionMenu.SetActive(false);
            ModeMenu.SetActive(true);
        }
        else
        {
            purchaseMenu[0].SetActive(true);
        }
       
    }
    /// <summary>
    /// Buying needs a score strictly above the price: with price 50, a score of 50 fails and 51
    /// leaves 1. The new score is taken from the saved total, so both stay equal. The ball is
    /// selected, but no panel is closed here.
    /// </summary>
    public void PurchaseApple()
    {
        if (prize[0] < score)
        {
            score = PlayerPrefs.GetInt("TotalScore") - prize[0];
            PlayerPrefs.SetInt("TotalScore", score);
            scoreText.text = score.ToString();
            PlayerPrefs.SetInt("Selection" + 0, 1);
            PlayerPrefs.SetInt("Ball", 1);
            selectionPrize[0].enabled = false;
        }
        else
        {
            notEnoughMoneyMenu.SetActive(true);
        }
    }

    public void SelectStrobary()
    {
        if (PlayerPrefs.GetInt("Selection" + 1) == 1)
        {
            PlayerPrefs.SetInt("Ball", 2);
            SelectionMenu.SetActive(false);
            ModeMenu.SetActive(true);
        }
        else
        {
            purchaseMenu[1].SetActive(true);
        }
    
    }
    /// <summary>
    /// Same steps as PurchaseApple, for slot 1 and Ball 2.
    /// </summary>
    public void PurchseStrobary()
    {
        if (prize[1] < score)
        {
            score = PlayerPrefs.GetInt("TotalScore") - prize[1];
            PlayerPrefs.SetInt("TotalScore", score);
            scoreText.text = score.ToString();
            PlayerPrefs.SetInt("Selection" + 1, 1);
            PlayerPrefs.SetInt("Ball", 2);
            selectionPrize[1].enabled = false;
        }
        else
        {
            notEnoughMoneyMenu.SetActive(true);
        }
    }

    public void SelectWatermelan()
    {
        if (PlayerPrefs.GetInt("Selection" + 2) == 1)
        {
            PlayerPrefs.SetInt("Ball", 3);
            SelectionMenu.SetActive(false);
            ModeMenu.SetActive(true);
        }
        else
        {
            purchaseMenu[2].SetActive(true);
        }
       
    }
    /// <summary>
    /// Same steps as PurchaseApple, for slot 2 and Ball 3.
    /// </summary>
    public void PurchaseWatermalen()
    {
        if (prize[2] < score)
        {
            score = PlayerPrefs.GetInt("TotalScore") - prize[2];
            PlayerPrefs.SetInt("TotalScore", score);
            scoreText.text = score.ToString();
            PlayerPrefs.SetInt("Selection" + 2, 1);
            PlayerPrefs.SetInt("Ball", 3);
            selectionPrize[2].enabled = false;
        }
        else
        {
            notEnoughMoneyMenu.SetActive(true);
        }
    }
    public void SelectKiwi()
    {
        if (PlayerPrefs.GetInt("Selection" + 3) == 1)
        {
            PlayerPrefs.SetInt("Ball", 4);
            SelectionMenu.SetActive(false);
            ModeMenu.SetActive(true);
        }
        else
        {
            purchaseMenu[3].SetActive(true);
        }
}
    /// <summary>
    /// Same steps as PurchaseApple, for slot 3 and Ball 4.
    /// </summary>
    public void PurchaseKiwi()
    {
        if (prize[3] < score)
        {
            score = PlayerPrefs.GetInt("TotalScore") - prize[3];
            PlayerPrefs.SetInt("TotalScore", score);
            scoreText.text = score.ToString();
            PlayerPrefs.SetInt("Selection" + 3, 1);
            PlayerPrefs.SetInt("Ball", 4);
            selectionPrize[3].enabled = false;
        }
        else
        {
            notEnoughMoneyMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Mode values 0, 1 and 2 are saved by the easy, medium and hard buttons.
    /// </summary>
    public void ModeEasy()
    {
        PlayerPrefs.SetInt("Mode", 0);
       
    }
    public void ModeMideum()
    {
        PlayerPrefs.SetInt("Mode", 1);
    }
    public void ModeHard()
    {
        PlayerPrefs.SetInt("Mode", 2);
    }
    public void SoundOff()
    {
        PlayerPrefs.SetInt("Sound", 1);
        AudioListener.pause = true;

    }
    public void SoundOn()
    {
        PlayerPrefs.SetInt("Sound", 0);
        AudioListener.pause = false;

    }
    public void LevelSelect()
    {
        loadingObj.SetActive(true);
        StartCoroutine(LoadYourAsyncScene());
    }
    /// <summary>
    /// While activation is held back, progress stops at 0.9 and drives the bar fill. Activation is
    /// then allowed and the scene switches.
    /// </summary>
    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(1);
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            Loadingstatus.fillAmount = op.progress;
            yield return null;
        }
        op.allowSceneActivation = true;
    }
    public void Yes()
    {
        Application.Quit();
    }
    /// <summary>
    /// Opens the store page built from this app's own identifier.
    /// </summary>
    public void RateUS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void Games()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    public void Room(int no)
    {
        PlayerPrefs.SetInt("Room", no);
    }
    public void Level(int level)
    {
        PlayerPrefs.SetInt("Level", level);
    }
}
