/*
 * Drives the in-level interface of a frisbee game: a progress bar filled from how close the
 * frisbee is to a final target, a countdown slider for challenge mode, hint text, tweened panels,
 * and the scene loads for retry, next level, skipped level and challenge entry. The static flag
 * ChangeScene.isDiff selects which PlayerPrefs key is used, "DiffLevelProgress" for challenge mode
 * or "LevelProgress" otherwise. The loaders read that saved value as a build index, wrapping
 * anything above 50 back by 50 and saving the wrapped value first. Start begins the game at once
 * through GameManager, and other scripts reach this component through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Unity's implicit bool treats a destroyed object as false, so after a scene reload the new
    /// manager replaces the stale reference, while a second live manager leaves the first one in
    /// place.
    /// </summary>
    public static UIManager Instance;
    public Slider progressSlider;

    public Frisbee frisbe;
    public Transform lastTarget;

    public GameObject title;
    public TextMeshProUGUI tapToStartText;

    public RectTransform levelNum;
    public RectTransform sliderRectTransform;
    public RectTransform timerSlider;
    public RectTransform panel;
    public FadeOut fadeout;

    /// <summary>
    /// Starting gap between frisbee and lastTarget, measured once in Start; Update divides the
    /// current gap by it.
    /// </summary>
    float maxDistance;
    public TMP_InputField textInput;
    public Text playerTeamName;
    public Text enemyTeamName;

    int levelToLoad;

    public GameObject home;
    public GameObject videoLevel;
    public GameObject startButton;
    public GameObject ChallengeLevel;
    public GameObject TimerSlider;
    public bool isFailTimer;

    public Text HintTxt;
    public GameObject NewIamge;

    private void Awake()
    {

        if (!Instance)
        {
            Instance = this;
        }
    }

    void Start()
    {
        maxDistance = Vector3.Distance(frisbe.transform.position, lastTarget.position);

        UIAnimation.Instance.MoveIn(title);
        UIAnimation.Instance.MoveIn(tapToStartText.gameObject);
        Debug.Log("开始");
        if (ChangeScene.isDiff)
        {
            ShowHint(true);
            ChangeHintTxt("在时限内完成挑战!");
        }
        else
        {
            ShowHint(true);
            ChangeHintTxt("比赛开始!");
        }
        // The level starts here without a tap, and the start button is hidden straight after.
        GameManager.Instance.OnClickStartGame();
        startButton.SetActive(false);
        GameManager.Instance.IsStart = true;
    }

    public void SetMaxValue(int n)
    {
        Debug.Log("n="+n);
        // CountDown fills this slider with 32 minus timerFail, so a max of 32 makes it full when
        // the count ends.
        TimerSlider.GetComponent<Slider>().maxValue = n;
    }
    void Update()
    {
        if (!frisbe.CheckCollisionStatus() && !GameManager.Instance.gameEnded)
        {
            // Closer means fuller: a start gap of 20 and a current gap of 5 gives 100 - (5/20)*100
            // = 75. Once the frisbee reports a collision or the game ends, the bar freezes at its
            // last value.
            progressSlider.value = 100.0f - (Vector3.Distance(frisbe.transform.position, lastTarget.position) / maxDistance) * 100;
        }
    }

    public void StartIE()
    {
        // Started by name so that StopIE can stop it with the same name.
        StartCoroutine("CountDown");
    }

    public void StopIE()
    {
        StopCoroutine("CountDown");
    }

    public  int timerFail = 32;
    /// <summary>
    /// With timerFail at 32 the slider shows 0, 1, … 32 at one-second real-time steps, which ignore
    /// Time.timeScale. The loop ends when the count drops to -1, about 33 seconds in, and then
    /// isFailTimer is set. Nothing here resets timerFail, so restarting after StopIE resumes from
    /// the remaining count.
    /// </summary>
    IEnumerator CountDown()
    {
        while (timerFail >= 0)
        {
            TimerSlider.GetComponent<Slider>().value = 32-timerFail;
            yield return new WaitForSecondsRealtime(1);
            timerFail--;
        }
        if (timerFail <= 0)
        {
            isFailTimer = true;
        }

    }
    public void ShowHome(bool isShow)
    {
        home.SetActive(isShow);
    }

    public void ShowHint(bool isShow)
    {
        HintTxt.gameObject.SetActive(isShow);
    }

    public void ChangeHintTxt(string str)
    {
        HintTxt.text = str;
    }
    public void ShowVideo(bool isJump)
    {
        videoLevel.SetActive(isJump);
    }
    public void StartGame()
    {

        UIAnimation.Instance.MoveOut(title);
        UIAnimation.Instance.MoveOut(tapToStartText.gameObject);

        // Slides the level number to y 0 and the progress bar down by its own height over 0.2 s.
        // In challenge mode the timer also slides down, 100 units further. GameComplete moves
        // these panels back up.
        LeanTween.moveLocalY(levelNum.gameObject, 0, 0.2f);
        LeanTween.moveLocalY(sliderRectTransform.gameObject, -sliderRectTransform.rect.height, 0.2f);
        if (ChangeScene.isDiff)
        {
            LeanTween.moveLocalY(timerSlider.gameObject, -timerSlider.rect.height-100, 0.2f);
        }
        // Lose sets these two flags the opposite way.
        fadeout.fadeOut = true;
        fadeout.fadeIn = false;
    }

    public void GameComplete()
    {
        LeanTween.moveLocalY(levelNum.gameObject, 200, 0.2f);
        LeanTween.moveLocalY(sliderRectTransform.gameObject, sliderRectTransform.rect.height + 100, 0.2f);
        if (ChangeScene.isDiff)
        {
            LeanTween.moveLocalY(timerSlider.gameObject, timerSlider.rect.height + 100, 0.2f);
        }

    }
    public void ChallengeGame()
    {
        ChallengeLevel.SetActive(true);
    }
    /// <summary>
    /// Clears both failure flags, sends the fail ad events, then reloads the saved progress index
    /// unchanged, so the same level is replayed.
    /// </summary>
    public void Retry()
    {
        GameManager.isFail = false;
        GameManager.isFailAd = false;
        ADInterface.Instance.SendADEvent(ADType.NativeEndAD, ADSpot.FailInformation);
        ADInterface.Instance.SendADEvent(ADType.SceneVideoAD, ADSpot.Fail);

        ChangeScene.isNext = true;

        if (ChangeScene.isDiff)
        {
            SceneManager.LoadScene(PlayerPrefs.GetInt("DiffLevelProgress"));
        }
        else
        {
            SceneManager.LoadScene(PlayerPrefs.GetInt("LevelProgress"));
        }
    }

    public void OnClickVideoLevel()
    {
        ADInterface.Instance.SendADVideoEvent(ADType.RewardVideoAD, ADSpot.Nextlevel, IsJumpLevel);
    }
    /// <summary>
    /// Callback for the reward video; only a true result advances progress. For example,
    /// LevelProgress 50 becomes 51, which wraps to 1, and 1 is saved and loaded.
    /// </summary>
    public void IsJumpLevel(bool res)
    {
        if (res)
        {
            if (ChangeScene.isDiff)
            {
                PlayerPrefs.SetInt("DiffLevelProgress", PlayerPrefs.GetInt("DiffLevelProgress") + 1);

            }else
            {
                PlayerPrefs.SetInt("LevelProgress", PlayerPrefs.GetInt("LevelProgress") + 1);

            }

            ChangeScene.isNext = true;

            SoundManager.Instance.bgMusic.Stop();
            SoundManager.Instance.bgMusic.Play();
            if (ChangeScene.isDiff)
            {
                levelToLoad = PlayerPrefs.GetInt("DiffLevelProgress");

            }
            else
            {
                levelToLoad = PlayerPrefs.GetInt("LevelProgress");

            }
            if (levelToLoad > 50)
            {
                levelToLoad -= 50;
                if (ChangeScene.isDiff)
                {
                    PlayerPrefs.SetInt("DiffLevelProgress", levelToLoad);

                }
                else
                {
                    PlayerPrefs.SetInt("LevelProgress", levelToLoad);

                }
            }

            SceneManager.LoadScene(levelToLoad);
        }
    }


    public void OnClickHome()
    {
        SceneManager.LoadScene("StartScreen");
    }
    public void LoadNextLevel()
    {
        ADInterface.Instance.SendADEvent(ADType.NativeEndAD, ADSpot.CompleteInformation);
        ADInterface.Instance.SendADEvent(ADType.SceneVideoAD, ADSpot.Complete);
        // On reaching saved normal progress 4, it stores 5 under "Challenge" and opens the
        // challenge panel instead of loading a scene. The early return skips the load.
        if( PlayerPrefs.GetInt("LevelProgress") == 4&& !ChangeScene.isDiff)
        {
            NewIamge.SetActive(false);
            PlayerPrefs.SetInt("Challenge", 5);
            ChallengeLevel.SetActive(true);
            return;        }
        ChangeScene.isNext = true;

        SoundManager.Instance.bgMusic.Stop();
        SoundManager.Instance.bgMusic.Play();
        if (ChangeScene.isDiff)
        {
            levelToLoad = PlayerPrefs.GetInt("DiffLevelProgress" );

        }
        else
        {
            levelToLoad = PlayerPrefs.GetInt("LevelProgress");

        }
        // Wraps the index: 53 becomes 3 and is saved back, so the next read also gets 3.
        if (levelToLoad > 50)
        {
            levelToLoad -= 50;
            if (ChangeScene.isDiff)
            {
                PlayerPrefs.SetInt("DiffLevelProgress", levelToLoad);

            }
            else
            {
                PlayerPrefs.SetInt("LevelProgress", levelToLoad);

            }
        }

        SceneManager.LoadScene(levelToLoad);
    }

    public void DiffLoadLevel()
    {
        // Challenge mode is forced here, so the normal-progress branch below is never taken in
        // this method.
        ChangeScene.isDiff = true;
        ChangeScene.isNext = true;

        SoundManager.Instance.bgMusic.Stop();
        SoundManager.Instance.bgMusic.Play();
        ChallengeLevel.SetActive(false);

        if (ChangeScene.isDiff)
        {
            // With no saved challenge progress it starts at 1, saved for the other loaders.
            levelToLoad = PlayerPrefs.GetInt("DiffLevelProgress",1);
            PlayerPrefs.SetInt("DiffLevelProgress", levelToLoad);

        }
        else
        {
            levelToLoad = PlayerPrefs.GetInt("LevelProgress");

        }
        if (levelToLoad > 50)
        {
            levelToLoad -= 50;
            if (ChangeScene.isDiff)
            {
                PlayerPrefs.SetInt("DiffLevelProgress", levelToLoad);

            }
            else
            {
                PlayerPrefs.SetInt("LevelProgress", levelToLoad);

            }
        }
        SceneManager.LoadScene(levelToLoad);
    }

    /// <summary>
    /// Loads the saved index without adding one, so progress must already have been advanced before
    /// this is called.
    /// </summary>
    public void LoadLevel()
    {
        ChangeScene.isNext = true;

        SoundManager.Instance.bgMusic.Stop();
        SoundManager.Instance.bgMusic.Play();
        ChallengeLevel.SetActive(false);
        if (ChangeScene.isDiff)
        {
            levelToLoad = PlayerPrefs.GetInt("DiffLevelProgress");

        }
        else
        {
            levelToLoad = PlayerPrefs.GetInt("LevelProgress");

        }
        if (levelToLoad > 50)
        {
            levelToLoad -= 50;
            if (ChangeScene.isDiff)
            {
                PlayerPrefs.SetInt("DiffLevelProgress", levelToLoad);

            }
            else
            {
                PlayerPrefs.SetInt("LevelProgress", levelToLoad);

            }
        }

        SceneManager.LoadScene(levelToLoad);
    }

    public void Lose()
    {
        fadeout.fadeOut = false;
        fadeout.fadeIn = true;
    }

    /// <summary>
    /// Copies the typed team name to the player label and saves it under "TeamName".
    /// </summary>
    public void UpdateName()
    {
        playerTeamName.text = textInput.text;
        PlayerPrefs.SetString("TeamName", textInput.text);
    }
}
