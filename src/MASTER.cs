/*
 * Runs one level's lifecycle. Awake caches scene objects by name and hides the five stars, and
 * Start hides the end and pause panels. EndGame then swaps the driving view for the end screen and
 * starts two coroutines: one counts the displayed survival time up to the final value, and the
 * other reveals stars ranked against the saved best time. Pausing and resuming work through
 * Time.timeScale, which FixedUpdate also reads to decide whether Psycho is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MASTER : MonoBehaviour 
{
	public List<GameObject> EndScenePrefabs;
	public bool gameAlive;
	public bool CaptureInputs = true;
	public float GameStartedAt;
	Text TimerGUI;
	Text EndGameScoreTime;
	public Sprite EndLayoutSprite;
	public float endGameScore;
	public float StepToReach;
	public float currentScore  = 0;
	
	private AudioSource kamazAudio;
	private AudioSource kaboomAudio;
	private AudioSource btnClick;
	
	GameObject Cam;
	GameObject kaboomStuffs;
	GameObject wheel;
	GameObject panel;
	GameObject endGamePanel;
	GameObject TapToStart;
	GameObject star1;
	GameObject star2;
	GameObject star3;
	GameObject star4;
	GameObject star5;
	GameObject pausePanel;
	GameObject EndGameKaboom;
	GameObject Psycho;

	bool gameEnded;
	bool allowToEnd;

	Animator EndGameScoreAnimator;

	GameObject[] stars;

	void Awake ()
	{
		// Reset here because GoToMenu loads a scene without restoring timeScale, so a scene
		// entered from the pause menu would otherwise stay frozen.
		Time.timeScale = 1;
		Cam = GameObject.Find ("Main Camera");
		kaboomStuffs = GameObject.Find ("PartialKaboom");
		kaboomStuffs.SetActive (false);
		wheel = GameObject.Find ("SteeringWheel");
		panel = GameObject.Find ("Panel"); 
		endGamePanel = GameObject.Find ("EndScenePanel");
		EndGameScoreAnimator = GameObject.Find ("EndGameScoreTime").GetComponent<Animator>();
		EndGameScoreTime = (GameObject.Find ("EndGameScoreTime")).GetComponent<Text> ();
        pausePanel = GameObject.Find ("PausePanel");

        Psycho = GameObject.Find("Psycho");

		btnClick = GameObject.Find("ButtonClick").GetComponent<AudioSource>() ;

		star1 = GameObject.Find("Start1");
		star2 = GameObject.Find("Start2");
		star3 = GameObject.Find("Start3");
		star4 = GameObject.Find("Start4");
		star5 = GameObject.Find("Start5");

		EndGameKaboom = GameObject.Find("EndGameKaboom");

		kamazAudio = GameObject.Find("kamaz").GetComponent<AudioSource>() ;

		kaboomAudio = EndGameKaboom.GetComponent<AudioSource>() ;

		star1.SetActive (false);
		star2.SetActive (false);
		star3.SetActive (false);
		star4.SetActive (false);
		star5.SetActive (false);
		// Array index matches star number, so ShowStars reveals stars left to right.
		stars = new List<GameObject> { star1, star2, star3, star4, star5 }.ToArray ();
	}

	void Start ()
	{
		EndGameKaboom.SetActive (false);
		gameEnded = false;
		gameAlive = false;
        endGamePanel.SetActive (false);
        pausePanel.SetActive (false);
	}

	void Update ()
	{
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            PauseGame();
        }
        
	}

    void FixedUpdate()
    {
        // Psycho is shown only during live play while time is slowed below normal speed.
        if (gameAlive && !gameEnded && Time.timeScale < 1)
        {
            Psycho.SetActive(true);
        }
        else
            Psycho.SetActive(false);
        
    }

	public void EndGame ()
	{
        // Only the first call tears down the scene; the flag set afterwards turns later calls into
        // no-ops.
        if (!gameEnded) 
        {
			EndGameKaboom.SetActive(true);
			kaboomAudio.mute = false;
			Destroy(kamazAudio);
            gameAlive = false;
            kaboomStuffs.SetActive(true);
            Cam.GetComponent<CameraFollow>().StopFollow();
            wheel.SetActive(false);
            panel.SetActive(false);
            endGamePanel.SetActive(true);
            // The score is the number of seconds survived since GameStartedAt.
            endGameScore = Time.timeSinceLevelLoad - GameStartedAt;
            currentScore = 0;
            // Dividing by 40 makes the counter reach the score in about 40 ticks; for example, 20
            // s gives steps of 0.5 s.
            StepToReach = endGameScore / 40;
            StartCoroutine (ShowScore());
            EndGameScoreAnimator.SetBool("GameEnded", true);
            Invoke("AcceptEndGameInputs", 1f);
			StartCoroutine(ShowStars());
        }
        gameEnded = true;
	}

	IEnumerator ShowScore()
	{
		while(endGameScore > currentScore) 
		{
			currentScore += StepToReach;
			// For example, 75.456 rounds to 75.46, giving minutes 1, seconds 15 and hundredths 46,
			// which displays as "1:15:46".
			var roundedTime = Mathf.Round(currentScore * 100) / 100;
			var minutes = roundedTime / 60;
			var seconds = roundedTime % 60;
			var hundredths = (roundedTime * 100) % 100;
			EndGameScoreTime.text = string.Format("{0:0}:{1:00}:{2:00}", 
			                                      Mathf.Abs((int)minutes), 
			                                      Mathf.Abs ((int)seconds), 
			                                      Mathf.Abs (hundredths));
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	public void RestartGame ()
	{
		Time.timeScale = 1;
        // timeScale is restored first because a pause may have set it to 0, and the scene at build
        // index 2 is loaded.
        Application.LoadLevel (2);
	}
    
    void AcceptEndGameInputs()
    {
        allowToEnd = true;
    }

	IEnumerator ShowStars ()
	{
		var StarCount = StarCountToShow();
		for(var i = 0; i < StarCount; i++) 
		{
			stars[i].SetActive(true);
			// Each delay grows with the star's index (0, 0.2, 0.4 and 0.6 s), so the reveal slows
			// down.
			yield return new WaitForSeconds(i/5f);
		}
	}

	int StarCountToShow ()
	{
		// The old best is read before any update, so a new record is ranked against the previous
		// best. With no saved value it is 0, which gives 5 stars.
		var bestScore = PlayerPrefs.GetFloat(GameEnums.PlayerBestScore.ToString());
		var currScore = Time.timeSinceLevelLoad - GameStartedAt;
		if(bestScore < currScore) 
		{
			PlayerPrefs.SetFloat(GameEnums.PlayerBestScore.ToString(), currScore);
		}
		// The old best is split into fifths; for example, best 50 and current 25 give a step of
		// 10, and 25 falls within 3 steps, so 3 stars are shown.
		var step = bestScore/5f;
		if(step >= currScore) 
		{
			return 1;
		}
		
		if((step*2) >= currScore) 
		{
			return 2;
		}
		if((step*3) >= currScore) 
		{
			return 3;
		}
		if((step*4) >= currScore) 
		{
			return 4;
		}
		
		return 5;
	}
	
	public void GoToMenu()
	{
		btnClick.Play();
		Application.LoadLevel (1);
	}

    public void PauseGame()
    {	
		btnClick.Play();
        Time.timeScale = 0;
        pausePanel.SetActive (true);
    }

    public void ContinueGame()
    {
		btnClick.Play();
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }
}
