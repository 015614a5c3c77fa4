/*
 * Runs the in-level HUD and game-state flow for a flight level. Start reads the saved level from
 * PlayerPrefs, resets shared static flags in GlovalScripts and finds the scene's water, player,
 * flight and indicator components. Update then acts on the Mode field (2 pauses, 1 shows the dead
 * panel) and on the success flags, toggling panels, time scale, audio, cursor and one-shot ads,
 * and runs a 180-second countdown on levels 2 and 3. The public button methods resume play, reload
 * the scene, or save the next level number and load scene 0 or scene 1.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
    public GameObject SoundGameOJ;
    public GameObject SoundGameOJ1;
    public UILabel timeUILabel;
    private bool levelPlus;
    private modernID moderId;
    public GameObject uiLabel;
    public int levelAirPlaneCount;
    public UISprite FireButton1;
    public UISprite FireButton2;
    public UISprite FireButton3;
    public UISprite FireButton4;
    public UISprite playerfly;
    public GameObject cMainCamera;
    public GameObject MobileCamera;
    // Use this for initialization
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key was never saved, so a first run starts on
        // level 0.
        GlovalScripts.Gv_LevelNum = PlayerPrefs.GetInt("Level");//关卡数

        GlovalScripts.timebombflag = false;
        GlovalScripts.inShowFlag = true;
        timeGuyFlag = true;
        GlovalScripts.weelOpenflag = true;
        levelAirPlaneCount = 0;
        GlovalScripts.autoFalg = true;
        GlovalScripts.changGGFlag = false;
        GlovalScripts.weapOkLocked = false;
        GlovalScripts.focusShowflag = false;
        GlovalScripts.Levelsuccesflag = false;
        GlovalScripts.LanddingSuccesFlag = false;
        GlovalScripts.landdingfindFlag = false;
        // These lookups must come before the lines below and before any Update, which dereference
        // indict, moderId and tarwater.
        tarwater = (TasharenWater)FindObjectOfType(typeof(TasharenWater));
        play = (PlayerController)FindObjectOfType(typeof(PlayerController));
        flsystem = (FlightSystem)FindObjectOfType(typeof(FlightSystem));
        indict = (Indicator)FindObjectOfType(typeof(Indicator));
        moderId = (modernID)FindObjectOfType(typeof(modernID));


        tarwater.inCamMeiYou = true;
        indict.IndiCatDontShowFlag = true;
        Mode = 0;
        // Time.timeScale is static and survives scene loads, so a level reloaded from the pause or
        // success state would otherwise start frozen.
        Time.timeScale = 1;
        Pause_Panel.SetActive(false);
        if (GlovalScripts.Gv_LevelNum == 2 || GlovalScripts.Gv_LevelNum == 3)
        {
            timeUILabel.gameObject.SetActive(true);
        }
        if (GlovalScripts.soundBool)
            AudioListener.pause = false;
        else
            AudioListener.pause = true;
    }
    /// <summary>
    /// Counts levelTime down by real frame time; while the game is paused at timeScale 0, deltaTime
    /// is 0 and the countdown stops.
    /// </summary>
    void ElapsedTime()
    {

        levelTime -= Time.deltaTime;
        if (levelTime < 10)
        {
            SoundGameOJ.gameObject.SetActive(true);
            // This check runs after the under-10 branch, so below 4 seconds the second sound
            // object replaces the first in the same frame.
            if (levelTime < 4)
            {
                SoundGameOJ.gameObject.SetActive(false);
                SoundGameOJ1.gameObject.SetActive(true);
            }
        }
        if (levelTime < 0)
        {
            // Clamped at 0, but each later frame subtracts again and re-enters this branch, so
            // timebombflag stays set.
            levelTime = 0;
            SoundGameOJ.gameObject.SetActive(false);
            SoundGameOJ1.gameObject.SetActive(false);
	    GlovalScripts.timebombflag = true;
        }
        timeUILabel.text = GetTimeString(levelTime);

    }
    string GetTimeString(float sec)
    {
        // The cast applies to sec before dividing, so this is integer division; the starting 180
        // seconds gives 3 minutes and 0 seconds, shown as "03:00:00".
        var iMinute = (int)sec / 60;
        var iSecond = (int)sec - iMinute * 60;
        // Formats as minutes:seconds:hundredths. For example, 75.5 gives iMinute 1, iSecond 15 and
        // iHundredth 50, so the label reads "01:15:50".
        var iHundredth = (int)((sec - (int)sec) * 100);
        string sMinute, sSecond, sHundredth;

        sHundredth = iHundredth.ToString();
        // Each part is padded to two digits only when it is below 10.
        if (iHundredth < 10)
            sHundredth = "0" + iHundredth.ToString();

        sSecond = iSecond.ToString();
        if (iSecond < 10)
            sSecond = "0" + iSecond.ToString();

        sMinute = iMinute.ToString();
        if (iMinute < 10)
            sMinute = "0" + iMinute.ToString();

        return sMinute + ":" + sSecond + ":" + sHundredth;
    }
    // Update is called once per frame
    void Update()
    {
        if (GlovalScripts.Gv_LevelNum == 2 || GlovalScripts.Gv_LevelNum == 3)
        {
	    ElapsedTime();
        }
        // autoFalg is cleared once levelAirPlaneCount equals the level's target: 1 on level 0, 2
        // on levels 1 to 3, 5 on level 4. The test is equality, so a count that skips past the
        // target leaves the flag set.
        if (GlovalScripts.Gv_LevelNum == 0)
        {
            if (levelAirPlaneCount == 1)
            {
                GlovalScripts.autoFalg = false;

            }
        }
        else if (GlovalScripts.Gv_LevelNum == 1)
        {
            if (levelAirPlaneCount == 2)
            {
                GlovalScripts.autoFalg = false;
            }
        }
        else if (GlovalScripts.Gv_LevelNum == 2)
        {
            if (levelAirPlaneCount == 2)
            {
                GlovalScripts.autoFalg = false;
            }

        }
        else if (GlovalScripts.Gv_LevelNum == 3)
        {
            if (levelAirPlaneCount == 2)
            {
                GlovalScripts.autoFalg = false;
            }

        }
        else if (GlovalScripts.Gv_LevelNum == 4)
        {
            if (levelAirPlaneCount == 5)
            {
                GlovalScripts.autoFalg = false;

            }

        }

        // This runs first each frame; the dead, completion and success blocks below can set
        // focusShowflag back to true in the same frame.
        if (Mode == 2)
        {
            GlovalScripts.focusShowflag = true;
        }
        else
        {
            GlovalScripts.focusShowflag = false;
        }
        // Setting Mode here, before the Mode checks, lets the pause take effect in this same
        // frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Mode = 2;
        }
    	if(flsystem!=null&&flsystem.changFlag){
            Every_Panel.gameObject.SetActive(false);
            Speed_Panel.gameObject.SetActive(false);
	    indict.IndiCatDontShowFlag = false;
	    moderId.CrossHairShowFalg=false;
            Succes_Panel.gameObject.SetActive(true);
            GlovalScripts.focusShowflag = true;
	    // adshowcomp is never set back to true in this class, so this ad shows once per scene
	    // load.
	    if(adshowcomp)
	    {
	    	AdManager.Instance.ShowSequence(1);
	    	adshowcomp=false;
	    }
    	}
    	// Update keeps running at timeScale 0, so this block repeats every paused frame; only the
    	// ad is guarded to fire once per pause.
    	if (Mode == 2)
    	{
   	    if (GlovalScripts.Gv_LevelNum == 2 || GlovalScripts.Gv_LevelNum == 3)
	    {
	    	timeUILabel.gameObject.SetActive(false);
	    }
	    if(adshowpause)
	    {
	    	AdManager.Instance.ShowSequence(2);
	    	adshowpause=false;
	    }
	    moderId.CrossHairShowFalg=false;
	    indict.IndiCatDontShowFlag = false;
            Pause_Panel.gameObject.SetActive(true);
            GlovalScripts.inShowFlag = false;
            uiLabel.gameObject.SetActive(false);
            // When sound is off, the listener was already paused in Start.
            if (GlovalScripts.soundBool)
                AudioListener.pause = true;
            if(play)
            {
            	play.Active = false;
            }
            Screen.lockCursor = false;
            Time.timeScale = 0;
    	}
    	else if (Mode == 1)
    	{
            // This branch leaves Time.timeScale at its current value and swaps the main camera for
            // MobileCamera behind the dead panel.
            Pause_Panel.gameObject.SetActive(false);
            Every_Panel.gameObject.SetActive(false);
            Speed_Panel.gameObject.SetActive(false);
            Dead_Panel.gameObject.SetActive(true);
            Succes_Panel.gameObject.SetActive(false);
	    if(adshowfail)
	    {
	    	AdManager.Instance.ShowSequence(1);
	    	adshowfail=false;
	    }
            GlovalScripts.inShowFlag = false;
	    timeUILabel.gameObject.SetActive(false);
            uiLabel.gameObject.SetActive(false);
            //移动相机
            if (cMainCamera.transform != null)
            {
            	cMainCamera.gameObject.SetActive(false);
            }
            //本地相机
            MobileCamera.gameObject.SetActive(true);
            GlovalScripts.focusShowflag = true;
	    if(GlovalScripts.Gv_LevelNum==2||GlovalScripts.Gv_LevelNum==3)
	    {
            	timeGuyFlag=false;
	    }
    	}
    	// Checked after the Mode branches, so a success on the same frame as a pause or death
    	// leaves the success panel shown and time frozen.
    	if (GlovalScripts.Levelsuccesflag){

	     if (GlovalScripts.Gv_LevelNum == 2 || GlovalScripts.Gv_LevelNum == 3)
	    {
	    	timeUILabel.gameObject.SetActive(false);
	    }
            uiLabel.gameObject.SetActive(false);
            if(play)
            {
            	play.Active = false;
            }
            Screen.lockCursor = false;
            Time.timeScale = 0;
            Every_Panel.gameObject.SetActive(false);
            Speed_Panel.gameObject.SetActive(false);
	    indict.IndiCatDontShowFlag = false;
	    moderId.CrossHairShowFalg=false;
	    GlovalScripts.inShowFlag = false;
	    Succes_Panel.gameObject.SetActive(true);
            if (GlovalScripts.soundBool)
	            AudioListener.pause = true;
            GlovalScripts.focusShowflag = true;
	    if(GlovalScripts.Gv_LevelNum==2||GlovalScripts.Gv_LevelNum==3)
	    {
            	timeGuyFlag=false;
	    }
    	}

    }
    /// <summary>
    /// Undoes the pause block and re-arms adshowpause so the next pause shows its ad again.
    /// </summary>
    public void Resume_Button()
    {
	    if (GlovalScripts.Gv_LevelNum == 2 || GlovalScripts.Gv_LevelNum == 3)
	    {
	    	timeUILabel.gameObject.SetActive(true);
	    }
	    if (GlovalScripts.soundBool)
	    AudioListener.pause = false;
	    adshowpause=true;
            uiLabel.gameObject.SetActive(true);
            indict.IndiCatDontShowFlag = true;
            GlovalScripts.inShowFlag = true;
            Mode = 0;
            Time.timeScale = 1;
            Pause_Panel.SetActive(false);
            moderId.CrossHairShowFalg=true;
            Every_Panel.gameObject.SetActive(true);
            Speed_Panel.gameObject.SetActive(true);
            if(play)
            {
            	play.Active = true;
            }
    }
    //进入主界面
    public void Succes_Main_Button()
    {
        // Progress is saved only when a FlightSystem was found and the level was won. Levels 0 to
        // 3 step up by one; from 4 the value becomes 5, then the check below clamps it back to 4
        // and stores 6 under "Level".
        if(flsystem!=null&&GlovalScripts.Levelsuccesflag)
        {
            if (GlovalScripts.Gv_LevelNum == 0) {
                GlovalScripts.Gv_LevelNum = 1;
                PlayerPrefs.SetInt("Level", 1);
            }
            else if (GlovalScripts.Gv_LevelNum == 1) {
                GlovalScripts.Gv_LevelNum = 2;
                PlayerPrefs.SetInt("Level", 2);
            }
            else if (GlovalScripts.Gv_LevelNum == 2) {
                GlovalScripts.Gv_LevelNum = 3;
                PlayerPrefs.SetInt("Level", 3);
            }
            else if (GlovalScripts.Gv_LevelNum == 3) {
                GlovalScripts.Gv_LevelNum = 4;
                PlayerPrefs.SetInt("Level", 4);
            }
	        else if(GlovalScripts.Gv_LevelNum ==4)
            {
                GlovalScripts.Gv_LevelNum =5;
                PlayerPrefs.SetInt("Level",5);
            }
            if (GlovalScripts.Gv_LevelNum > 4) {
            GlovalScripts.Gv_LevelNum = 4;
            PlayerPrefs.SetInt("Level", 6);
            }
        }
        // Restores time scale, which the success block set to 0, before loading scene 0.
        Time.timeScale = 1;
        Mode = 0;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Returns to scene 0 without saving any level progress.
    /// </summary>
    public void Main_Button()
    {
        Time.timeScale = 1;
        Mode = 0;
        Application.LoadLevel(0);
    }

    public void Next_Level()
    {

        Time.timeScale = 1;
        Mode = 0;

        // Same level progression and clamping as Succes_Main_Button, followed by an async load of
        // scene index 1.
        if (flsystem != null&& GlovalScripts.Levelsuccesflag) {
            if (GlovalScripts.Gv_LevelNum == 0)
            {
                GlovalScripts.Gv_LevelNum = 1;
                PlayerPrefs.SetInt("Level", 1);
            }
            else if (GlovalScripts.Gv_LevelNum == 1)
            {
                GlovalScripts.Gv_LevelNum = 2;
                PlayerPrefs.SetInt("Level", 2);
            }
            else if (GlovalScripts.Gv_LevelNum == 2)
            {
                GlovalScripts.Gv_LevelNum = 3;
                PlayerPrefs.SetInt("Level", 3);
            }
            else if (GlovalScripts.Gv_LevelNum == 3)
            {
                GlovalScripts.Gv_LevelNum = 4;
                PlayerPrefs.SetInt("Level", 4);
            }
            else if (GlovalScripts.Gv_LevelNum == 4)
            {
                GlovalScripts.Gv_LevelNum = 5;
                PlayerPrefs.SetInt("Level", 5);
            }
            if (GlovalScripts.Gv_LevelNum > 4) {
                GlovalScripts.Gv_LevelNum = 4;
                PlayerPrefs.SetInt("Level", 6);
            }
        }
        Debug.Log(GlovalScripts.Gv_LevelNum + "     " + PlayerPrefs.GetInt("Level"));
        Application.LoadLevelAsync(1);
    }
    public void Replay_Button()
    {
        // These fields are static and survive the reload; Start also clears them and restores the
        // time scale after it.
        GlovalScripts.Levelsuccesflag = false;
        GlovalScripts.LanddingSuccesFlag = false;
        GlovalScripts.landdingfindFlag = false;
        Application.LoadLevel(Application.loadedLevelName);

    }

    /// <summary>
    /// Unlike Main_Button, this leaves Time.timeScale and Mode unchanged before loading scene 0.
    /// </summary>
    public void Menu_Button()
    {
        Application.LoadLevel(0);
    }
    public void Showdead()
    {
        // Update applies the dead panel on its next run.
        Mode = 1;
    }
    public void StopFunc()
    {
        indict.IndiCatDontShowFlag = false;
        Every_Panel.gameObject.SetActive(false);
        Speed_Panel.gameObject.SetActive(false);
        // The pause itself is applied by Update on its next run.
        Mode = 2;
    }
    public void SoundFunc(int Index)
    {
        // Index must be a valid position in SoundGun; the clip replaces whatever the component's
        // AudioSource held.
        audio.clip = SoundGun[Index];
        audio.Play();
    }
    public void StopSoundFunc(int Index)
    {
        audio.clip = SoundGun[Index];
        // Assigning the clip before Stop stops the source whatever it was playing.
        audio.Stop();
    }
    TasharenWater tarwater; //用到的脚本
    Indicator indict;
    FlightSystem flsystem;
    PlayerController play;
    public GUISkin skin;
    public Texture2D Logo;
    /// <summary>
    /// 2 triggers the pause block and 1 the dead block in Update; 0 matches neither.
    /// </summary>
    public int Mode; //设置游戏状态
    public AudioClip[] SoundGun; //设置音乐文件
    public bool aoudioflag1 = true;
    public bool aoudioflag2;
    public bool stopsoundflag;
    public bool timeGuyFlag = true; //暂时和时间有关的

    private AudioSource audio1;
    /// <summary>
    /// Starting seconds for the countdown, consumed only on levels 2 and 3.
    /// </summary>
    private float levelTime = 180;
    public GameObject Pause_Panel;
    public GameObject Dead_Panel;
    public GameObject Succes_Panel;
    public GameObject Every_Panel;
    public GameObject Speed_Panel;
    /// <summary>
    /// One-shot guards for the failure, completion and pause ads; each is cleared after its ad is
    /// requested.
    /// </summary>
    private bool adshowfail=true;
    private bool adshowcomp=true;
    private bool adshowpause=true;
}
