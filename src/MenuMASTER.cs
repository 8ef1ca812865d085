/*
 * Drives the main menu scene: it caches scene objects by name in Awake, shows one panel at a time
 * and plays camera animator transitions between them. Each navigation method plays the click,
 * hides every panel, clears the camera flags and sets its own animator flag. It then uses Invoke
 * to show the target panel or load the game after a delay, so the camera move plays first. The
 * "Sound" PlayerPrefs key keeps the sound setting, and the best time is shown from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuMASTER : MonoBehaviour
{
    private RankedLoader rankedloader;      //populjuje rank tabelu

    private GameObject kamaz;               //kola u pozadini
    private GameObject camera;              //kamera u pozadini
    private GameObject RankPanel;           //ranka tabela
    private GameObject TutorialPanel;       //tutorijal panel
    private GameObject MainPanel;           //main meni panel
    private GameObject soundOn;             //sound on dugme
    private GameObject soundOff;            //sound off dugme
    private GameObject AboutMePanel;        //about me panel
    private GameObject ShareRankBtn;        //share great score dugme
    private GameObject loading;             //loading ikonica

    private Animator kamazAnim;             // animator za auto
    private Animator cameraAnim;            // animator za kameru

    public Sprite spriteOn, spriteOff;      //zvucne ikonice dugmica

    private AudioSource btnClick;            //btnclick sound



    /*
     override metode
     */
    void Awake()
    {
        // Time.timeScale is global and survives scene loads, so it is reset here because the
        // menu's animations and Invoke delays depend on it.
        Time.timeScale = 1;
        // GameObject.Find sees only active objects, so every object looked up here must be active
        // when the scene starts; Start hides the panels afterwards.
        kamaz = GameObject.Find("kamaz");
        camera = GameObject.Find("Main Camera");
        kamazAnim = kamaz.GetComponent<Animator>();
        cameraAnim = camera.GetComponent<Animator>();

        RankPanel = GameObject.Find("RankPanel");
        TutorialPanel = GameObject.Find("TutorialPanel");
        MainPanel = GameObject.Find("MainPanel");
        AboutMePanel = GameObject.Find("AboutMePanel");

        soundOn = GameObject.Find("SoundOnBtn");
        soundOff = GameObject.Find("SoundOffBtn");
        loading = GameObject.Find("LoadingImg");
        ShareRankBtn = GameObject.Find("ShareRankBtn");
        rankedloader = RankPanel.GetComponent<RankedLoader>();

        btnClick = GameObject.Find("ButtonClick").GetComponent<AudioSource>();

        ShowBestScore();
    }

    void Start()
    {
        // All panels start hidden, and StartGamePanel shows the main panel 1.5 seconds later.
        RankPanel.SetActive(false);
        TutorialPanel.SetActive(false);
        MainPanel.SetActive(false);
        AboutMePanel.SetActive(false);

        Invoke("StartGamePanel", 1.5f);
        SetSoundOnLoad();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            ToIDLE();
    }

    /*
     panel change state
     */

    public void ShowRank()
    {
        btnClick.Play();
        // The panel appears at 0.9 s and rank data is requested at 1 s, both after HideAllPanels
        // has run in this same call.
        Invoke("ShowRankPanel", 0.9f);
        HideAllPanels();
        cameraAnim.SetBool("Rank", true);
        Invoke("loadRank", 1f);

        // Sharing is offered only when a player name is stored and the best score is non-zero; if
        // either is missing, the button is hidden.
        if (PlayerPrefs.GetString(GameEnums.PlayerName.ToString()).Length == 0 || PlayerPrefs.GetFloat(GameEnums.PlayerBestScore.ToString()) == 0)
        {
            ShareRankBtn.SetActive(false);
        }
        else
        {
            ShareRankBtn.SetActive(true);
        }

    }

    private void loadRank()
    {
        rankedloader.LoadRank();
    }

    public void StartGame()
    {
        btnClick.Play();
        // Scene 2 loads after 1.7 seconds while the car and camera start animations play.
        Invoke("LoadMainGame", 1.7f);
        HideAllPanels();

        kamazAnim.SetBool("StartAnim", true);
        cameraAnim.SetBool("StartGame", true);
    }

    public void ToIDLE()
    {
        btnClick.Play();
        Invoke("StartGamePanel", 0.5f);
        HideAllPanels();
        cameraAnim.SetBool("Main", true);
        loading.SetActive(false);

    }

    public void ShowHowToPlay()
    {
        btnClick.Play();
        Invoke("ShowHowToPlayPanel", 0.5f);
        HideAllPanels();
        cameraAnim.SetBool("Tutorial", true);
    }

    public void ShowAboutMe()
    {
        btnClick.Play();
        Invoke("ShowAboutMePanel", 1f);
        HideAllPanels();
        cameraAnim.SetBool("AboutMe", true);
    }

    /// <summary>
    /// Clears every camera flag and panel. Callers set their own flag after this call, because a
    /// flag set before it would be undone here.
    /// </summary>
    private void HideAllPanels()
    {
        cameraAnim.SetBool("Main", false);
        cameraAnim.SetBool("Rank", false);
        cameraAnim.SetBool("Tutorial", false);
        cameraAnim.SetBool("AboutMe", false);

        RankPanel.SetActive(false);
        TutorialPanel.SetActive(false);
        MainPanel.SetActive(false);
        AboutMePanel.SetActive(false);
    }

    private void ShowRankPanel()
    {
        RankPanel.SetActive(true);
    }

    public void ShowHowToPlayPanel()
    {
        TutorialPanel.SetActive(true);
    }

    public void ShowAboutMePanel()
    {
        AboutMePanel.SetActive(true);
    }

    public void StartGamePanel()
    {
        btnClick.mute = false;
        MainPanel.SetActive(true);
    }

    public void LoadMainGame()
    {
        Application.LoadLevel(2);
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    /*
     SOUND
     */
    private void SetSoundOnLoad()
    {

        // A missing key reads as 0, so sound is on by default; 1 means muted.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundOn();
        }
        else
        {
            SoundOff();
        }
    }


    public void SoundOn()
    {
        PlayerPrefs.SetInt("Sound", 0);
        soundOff.SetActive(false);
        soundOn.SetActive(true);
        AudioListener.volume = 1f;
        btnClick.Play();
    }

    public void SoundOff()
    {
        PlayerPrefs.SetInt("Sound", 1);
        soundOff.SetActive(true);
        soundOn.SetActive(false);
        AudioListener.volume = 0f;
    }

    /*
     rank
     */
    public void ShowBestScore()
    {
        var bestScoreTb = GameObject.Find("BestScoreTb").GetComponent<Text>();
        var time = PlayerPrefs.GetFloat(GameEnums.PlayerBestScore.ToString());
        // The text is left unchanged when no positive best time is stored. E.g. 125.456 rounds to
        // 125.46, which gives minutes 2, seconds 5 and hundredths 46, shown as "2:05:46".
        if (time > 0)
        {
            var roundedTime = Mathf.Round(time * 100f) / 100f;
            var minutes = (roundedTime / 60f);
            var seconds = roundedTime % 60;
            var hundredths = (roundedTime * 100f) % 100f;
            bestScoreTb.text = string.Format("{0:0}:{1:00}:{2:00}", Mathf.Abs((int)minutes), Mathf.Abs((int)seconds), Mathf.Abs(hundredths));
        }

    }
}
