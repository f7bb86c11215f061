/*
 * Runs one round of a catch-the-falling-eggs game. Start builds a pool of 25 inactive clones per
 * egg template, and clones are spawned down one of four chutes on a timer while the player taps
 * direction buttons to switch among four wolf poses. Update sets the spawn delay and speed at
 * fixed score values and loads the next scene at 200, 400, 600 and 800. Picked and Fallen react to
 * a caught or dropped egg by its clone name; a foul stops play, clears the other eggs and, two
 * seconds later, resumes play or ends the game at three fouls. gameSpeed holds the intended time
 * scale and is reapplied every frame during play, so glue, catches, fouls and milestones all work
 * by changing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MainScript : MonoBehaviour
{
    /// <summary>
    /// Wolf poses used by SetWolf; the LD, LU, RU and RD buttons select indices 0, 1, 2 and 3, and
    /// Start opens on index 3.
    /// </summary>
    public GameObject[] wolfs;
    /// <summary>
    /// Egg templates; each is cloned 25 times in Start, and its name decides how PutEgg, Picked and
    /// Fallen treat its clones.
    /// </summary>
    public GameObject[] eggs;
    /// <summary>
    /// Spawn weights matched to eggs by index; PutEgg draws in proportion to them, so a template
    /// past the end of this array is never chosen.
    /// </summary>
    public int[] eggsCount;
    /// <summary>
    /// Chute animations chosen by Random.Range(0, 4), so at least four are needed.
    /// </summary>
    public AnimationClip[] clips;
    /// <summary>
    /// Pose shown in place of the current wolf after a bomb is caught.
    /// </summary>
    public GameObject wolfBomb;
    /// <summary>
    /// Pose shown in place of the current wolf after lightning is caught.
    /// </summary>
    public GameObject wolfLightning;
    /// <summary>
    /// Overlay shown while at least one glue slowdown is still pending.
    /// </summary>
    public GameObject glue;
    public GameObject dialog;
    public TextMesh dialogText;
    public GameObject pause;
    public GameObject whatToDo;
    /// <summary>
    /// Shown only with the exit dialog, and hidden whenever any dialog closes.
    /// </summary>
    public GameObject adv;
    /// <summary>
    /// Shown when the third foul ends the game.
    /// </summary>
    public GameObject advOnLose;
    
    
    /// <summary>
    /// All clones, 25 per template in template order; an inactive entry is free to spawn.
    /// </summary>
    private GameObject[] eggsOnScene;
    /// <summary>
    /// Matched to eggsOnScene by index: the Animation on each clone or on its first child.
    /// </summary>
    private Animation[] eggsAnims;
    /// <summary>
    /// Pose currently shown, kept so the next pose change can hide it.
    /// </summary>
    private GameObject lastWolf;
    /// <summary>
    /// Time.time of the last spawn; Time.time follows timeScale, so a higher speed shortens the
    /// real gap between eggs.
    /// </summary>
    private float time;
    /// <summary>
    /// Scaled seconds between spawns, set from the score in Update.
    /// </summary>
    private float delay = 1f;
    private float gameSpeed = 1f;
    /// <summary>
    /// Sum of the weights, the exclusive upper bound of PutEgg's draw.
    /// </summary>
    private int totalCount;
    /// <summary>
    /// True only while play runs; spawning, wolf input and the per-frame speed reset depend on it.
    /// </summary>
    private bool isEggsFalling;
    /// <summary>
    /// True while a dialog or the loss screen is up; it blocks the Pause, mode and Escape handling
    /// in Update.
    /// </summary>
    private bool isDialogOpened;
    
    private TextMesh scores;

    private Phrases phrases;
    
    /// <summary>
    /// Glue slowdowns still waiting for their SpeedUp call.
    /// </summary>
    int glueLayers;

    /// <summary>
    /// Glue slowdowns that a score step has already undone by setting the speed; SpeedUp gives
    /// nothing back for these.
    /// </summary>
    int undoneGlueLayers;
    
    void Start()
    {
        // Records score, fouls and mode as soon as the scene opens.
        PlayerPrefs.SetInt("Scores", GameStats.Stats.scores);
        PlayerPrefs.SetInt("Fouls", GameStats.Stats.fouls);
        PlayerPrefs.SetInt("GameMode", GameStats.Stats.isGameModeA ? 0 : 1);
        
        // for phrases to init awake()
        pause.SetActive(true);
        pause.SetActive(false);
        
        // Keeps a 16:9 view fully visible: on a 4:3 screen (1.333) the size becomes 5.4 × 1.778 /
        // 1.333 = 7.2, while screens of 16:9 or wider keep 5.4.
        float desiredRatio = 16f / 9f;

        float currentRatio = (float)Screen.width / (float)Screen.height;

        Camera.main.orthographicSize = 5.4f * ((desiredRatio > currentRatio)? (desiredRatio / currentRatio) : 1f);
        
        phrases = GameObject.Find("Phrases").GetComponent<Phrases>();
        
        if (GameStats.Stats.isGameModeA)
        {
            GameObject.Find("GameA").transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("GameB").transform.GetChild(0).gameObject.SetActive(true);
        }

        // lastWolf is still null here, so SetWolf only shows pose 3.
        SetWolf(3);

        if (eggs.Length == 0)
        {
            Debug.Log("Add eggs pls!");
        }

        // 25 slots per template; slot t × 25 + j holds the j-th clone of template t.
        eggsOnScene = new GameObject[eggs.Length * 25];
        eggsAnims = new Animation[eggs.Length * 25];

        int poolIndex = 0;
        
        for (int i = 0; i < eggs.Length; i++)
        {
            // The template is off while it is cloned so every clone starts inactive and counts as
            // free; it is switched back on afterwards.
            eggs[i].SetActive(false);

            for (int j = 0; j < 25; j++)
            {
                // Clones keep the template name plus "(Clone)", which PutEgg, Picked and Fallen
                // match on.
                eggsOnScene[poolIndex] = Instantiate(eggs[i]) as GameObject;
                eggsOnScene[poolIndex].transform.parent = transform;

                Animation a = eggsOnScene[poolIndex].GetComponent<Animation>();

                if (a != null)
                {
                    eggsAnims[poolIndex] = eggsOnScene[poolIndex].GetComponent<Animation>();
                }
                else
                {
                    eggsAnims[poolIndex] = eggsOnScene[poolIndex].transform.GetChild(0).GetComponent<Animation>();
                }

                poolIndex++;
            }

            eggs[i].SetActive(true);
            
            if (i >= eggsCount.Length)
            {
                Debug.Log("Write eggs count pls!");
            }
            else
            {
                totalCount += eggsCount[i];
            }
        }

        scores = GameObject.Find("Scores").GetComponent<TextMesh>();

        // Backdates the last spawn by ten seconds, longer than any delay used, so the first egg
        // falls on the first frame of play.
        time = Time.time - 10f;

        // Time stays stopped under the instructions screen; play begins when it closes.
        StartCoroutine(ShowDialog("WhatToDo"));
    }

    void Update()
    {
        if (isEggsFalling)
        {
            // Each branch fires only while the score equals its number exactly, and the delay
            // stays as set in between; below 5 it is 6 every frame.
            if (GameStats.Stats.scores < 5)
            {
                delay = 6f;
            }

            else if (GameStats.Stats.scores == 5)
            {
                delay = 3f;
            }

            else if (GameStats.Stats.scores == 25)
            {
                delay = 2.5f;
            }
            else if (GameStats.Stats.scores == 50)
            {
                delay = 2f;
            }
            else if (GameStats.Stats.scores == 85)
            {
                delay = 1.5f;
            }

            else if (GameStats.Stats.scores == 100)
            {
                // Resets the speed to 1 and marks every pending glue layer as undone, so their
                // later SpeedUp calls do not add 0.5 to the new speed.
                delay = 2.5f;
                Time.timeScale = 1f;
                gameSpeed = 1f;
                undoneGlueLayers = glueLayers;
            }

            else if (GameStats.Stats.scores == 120)
            {
                delay = 2f;
            }
            else if (GameStats.Stats.scores == 150)
            {
                delay = 1.8f;
            }
            else if (GameStats.Stats.scores == 185)
            {
                delay = 1.4f;
            }

            else if (GameStats.Stats.scores == 200)
            {
                delay = 3f;
                // The speed takes effect through the per-frame reset below; the scene-name check
                // keeps the new scene, still at score 200, from loading itself again.
                gameSpeed = 1.3f;
                undoneGlueLayers = glueLayers;
                if (Application.loadedLevelName != "level_2")
                {
                    PlayerPrefs.SetInt("Scores", GameStats.Stats.scores);
                    PlayerPrefs.SetInt("Fouls", GameStats.Stats.fouls);
                    PlayerPrefs.SetInt("GameMode", GameStats.Stats.isGameModeA ? 0 : 1);
                    Application.LoadLevel("level_2");
                }
            }

            else if (GameStats.Stats.scores == 225)
            {
                delay = 2.5f;
            }
            else if (GameStats.Stats.scores == 250)
            {
                delay = 2f;
            }
            else if (GameStats.Stats.scores == 285)
            {
                delay = 1.5f;
            }

            else if (GameStats.Stats.scores == 300)
            {
                // A long pause before the next egg, and the speed jumps to 1.4.
                delay = 5f;
                Time.timeScale = 1.4f;
                gameSpeed = 1.4f;
                undoneGlueLayers = glueLayers;
            }

            else if (GameStats.Stats.scores == 305)
            {
                delay = 2.5f;
            }
            else if (GameStats.Stats.scores == 320)
            {
                delay = 1.5f;
            }
            else if (GameStats.Stats.scores == 327)
            {
                delay = 5f;
            }
            else if (GameStats.Stats.scores == 330)
            {
                delay = 1.5f;
            }
            else if (GameStats.Stats.scores == 335)
            {
                delay = 3f;
            }

            else if (GameStats.Stats.scores == 350)
            {
                delay = 1.7f;
            }
            else if (GameStats.Stats.scores == 385)
            {
                delay = 1.35f;
            }

            else if (GameStats.Stats.scores == 400)
            {
                delay = 4f;
                gameSpeed = 1.6f;
                undoneGlueLayers = glueLayers;
                if (Application.loadedLevelName != "level_3")
                {
                    PlayerPrefs.SetInt("Scores", GameStats.Stats.scores);
                    PlayerPrefs.SetInt("Fouls", GameStats.Stats.fouls);
                    PlayerPrefs.SetInt("GameMode", GameStats.Stats.isGameModeA ? 0 : 1);
                    Application.LoadLevel("level_3");
                }
            }

            else if (GameStats.Stats.scores == 405)
            {
                delay = 3f;
            }
            else if (GameStats.Stats.scores == 425)
            {
                delay = 2f;
            }
            else if (GameStats.Stats.scores == 450)
            {
                delay = 1.5f;
            }
            else if (GameStats.Stats.scores == 485)
            {
                delay = 1.3f;
            }

            else if (GameStats.Stats.scores == 500)
            {
                delay = 2f;
            }

            else if (GameStats.Stats.scores == 525)
            {
                delay = 2.5f;
            }

            else if (GameStats.Stats.scores == 585)
            {
                delay = 2f;
            }

            else if (GameStats.Stats.scores == 600)
            {
                delay = 5f;
                gameSpeed = 1.65f;
                undoneGlueLayers = glueLayers;
                if (Application.loadedLevelName != "level_4")
                {
                    PlayerPrefs.SetInt("Scores", GameStats.Stats.scores);
                    PlayerPrefs.SetInt("Fouls", GameStats.Stats.fouls);
                    PlayerPrefs.SetInt("GameMode", GameStats.Stats.isGameModeA ? 0 : 1);
                    Application.LoadLevel("level_4");
                }
            }

            else if (GameStats.Stats.scores == 605)
            {
                delay = 1.5f;
            }

            else if (GameStats.Stats.scores == 650)
            {
                delay = 3f;
            }

            else if (GameStats.Stats.scores == 685)
            {
                delay = 2f;
            }
            else if (GameStats.Stats.scores == 700)
            {
                delay = 4f;
                Time.timeScale = 1.65f;
                gameSpeed = 1.65f;
                undoneGlueLayers = glueLayers;
            }
            else if (GameStats.Stats.scores == 705)
            {
                delay = 3.5f;
            }
            else if (GameStats.Stats.scores == 710)
            {
                delay = 3f;
            }

            else if (GameStats.Stats.scores == 725)
            {
                delay = 2f;
            }
            else if (GameStats.Stats.scores == 750)
            {
                delay = 1.4f;
            }
            else if (GameStats.Stats.scores == 785)
            {
                delay = 2f;
            }

            else if (GameStats.Stats.scores == 800)
            {
                delay = 2.5f;
                gameSpeed = 1.8f;
                undoneGlueLayers = glueLayers;
                if (Application.loadedLevelName != "level_5")
                {
                    PlayerPrefs.SetInt("Scores", GameStats.Stats.scores);
                    PlayerPrefs.SetInt("Fouls", GameStats.Stats.fouls);
                    PlayerPrefs.SetInt("GameMode", GameStats.Stats.isGameModeA ? 0 : 1);
                    Application.LoadLevel("level_5");
                }
            }

            else if (GameStats.Stats.scores == 805)
            {
                delay = 1.5f;
            }
            else if (GameStats.Stats.scores == 810)
            {
                delay = 2f;
            }
            else if (GameStats.Stats.scores == 825)
            {
                delay = 1.75f;
            }

            else if (GameStats.Stats.scores == 850)
            {
                delay = 1.4f;
            }

            else if (GameStats.Stats.scores == 915)
            {
                delay = 1.55f;
            }

            else if (GameStats.Stats.scores == 1000)
            {
                // Moving the score to 1001 keeps this branch from running again; play stops with
                // time frozen and the movie plays with no controls.
                GameStats.Stats.scores++;
                scores.text = GameStats.Stats.scores.ToString();   
                pause.SetActive(true);
                isEggsFalling = false;
                Time.timeScale = 0;

                Handheld.PlayFullScreenMovie("Clip.mp4", Color.black, FullScreenMovieControlMode.Hidden);

                return;
            }

            // Reapplies the target speed every frame, which is how glue, catch and milestone
            // changes reach the game.
            Time.timeScale = gameSpeed;
            // With delay 2 at speed 1.4 an egg falls about every 1.43 real seconds.
            if (Time.time - time >= delay)
            {
                PutEgg();
                time = Time.time;
            }

            // A zero-direction raycast just reports the collider under the touch point.
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
                RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);

                if (hit.collider)
                {
                    string buttonName = hit.transform.name;
                    
                    if (buttonName == "LD")
                    {
                        GameStats.SoundPlayer.PlaySound("Button");
                        SetWolf(0);
                    }
                    else if (buttonName == "LU")
                    {
                        GameStats.SoundPlayer.PlaySound("Button");
                        SetWolf(1);
                    }
                    else if (buttonName == "RU")
                    {
                        GameStats.SoundPlayer.PlaySound("Button");
                        SetWolf(2);
                    }
                    else if (buttonName == "RD")
                    {
                        GameStats.SoundPlayer.PlaySound("Button");
                        SetWolf(3);
                    }
                }
            }
        }

        // Runs whether play is on or paused, so the Pause button can resume; it resumes only from
        // the pause screen, not from the stop after a foul.
        if (!isDialogOpened && Input.GetMouseButtonDown(0))
        {
            Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

            RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);

            if (hit.collider)
            {
                string buttonName = hit.transform.name;

                // Pause during play saves progress and stops time.
                if (buttonName == "Pause" && isEggsFalling)
                {
                    PlayerPrefs.SetInt("Scores", GameStats.Stats.scores);
                    PlayerPrefs.SetInt("Fouls", GameStats.Stats.fouls);
                    PlayerPrefs.SetInt("GameMode", GameStats.Stats.isGameModeA ? 0 : 1);

                    GameStats.SoundPlayer.PlaySound("Button");
                    pause.SetActive(true);
                    isEggsFalling = false;
                    Time.timeScale = 0f;
                }

                else if (buttonName == "Pause" && pause.activeSelf)
                {
                    GameStats.SoundPlayer.PlaySound("Button");
                    pause.SetActive(false);
                    isEggsFalling = true;
                }

                else if (buttonName == "GameA")
                {
                    GameStats.SoundPlayer.PlaySound("Button");
                    StartCoroutine(ShowDialog("GameA"));
                }

                else if (buttonName == "GameB")
                {
                    GameStats.SoundPlayer.PlaySound("Button");
                    StartCoroutine(ShowDialog("GameB"));
                }

                else if (buttonName == "Sound")
                {
                }
            }
        }
        else if (!isDialogOpened && Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape asks before quitting, only while no dialog is open.
            StartCoroutine(ShowDialog("Exit"));
        }
    }

    /// <summary>
    /// Shows a confirmation or the instructions screen and polls for an answer each frame; the
    /// coroutine still resumes at timeScale 0 because it yields a plain value.
    /// </summary>
    IEnumerator ShowDialog(string name)
    {
        PlayerPrefs.SetInt("Scores", GameStats.Stats.scores);
        PlayerPrefs.SetInt("Fouls", GameStats.Stats.fouls);
        PlayerPrefs.SetInt("GameMode", GameStats.Stats.isGameModeA ? 0 : 1);

        Time.timeScale = 0f;
        isDialogOpened = true;
        isEggsFalling = false;

        if (name == "GameA")
        {
            // Mode and exit dialogs also show the pause screen, so after closing them play stays
            // paused until Pause is tapped.
            dialogText.text = "Начать игру А?";
            dialog.SetActive(true);
            pause.SetActive(true);
        }
        else if (name == "GameB")
        {
            dialogText.text = "Начать игру Б?";
            dialog.SetActive(true);
            pause.SetActive(true);
        }
        else if (name == "Exit")
        {
            dialogText.text = "Выйти из игры?";
            dialog.SetActive(true);
            adv.SetActive(true);
            pause.SetActive(true);
        }
        else if (name == "WhatToDo")
        {
            // The instructions screen leaves pause hidden, so closing it starts play at once.
            GameStats.SoundPlayer.PlaySound("Win");

            whatToDo.SetActive(true);
        }

        // The first yield comes before any input check, so the Escape press that opened the exit
        // dialog is not read again as an answer.
        while (isDialogOpened)
        {
            yield return true;
            // Reads a held press, not a new one, so a touch resting on Yes or No counts on any
            // frame.
            if (Input.GetMouseButton(0))
            {
                Vector2 touchPos = new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);

                RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);

                if (hit.collider && hit.transform.name == "Yes")
                {
                    // Yes restarts level_1 in the chosen mode with score and fouls at zero, or
                    // quits for Exit; on the instructions screen it does nothing.
                    if (name == "GameA")
                    {
                        GameStats.Stats.isGameModeA = true;
                        GameStats.Stats.scores = 0;
                        GameStats.Stats.fouls = 0;
                        Application.LoadLevel("level_1");
                    }
                    else if (name == "GameB")
                    {
                        GameStats.Stats.isGameModeA = false;
                        GameStats.Stats.scores = 0;
                        GameStats.Stats.fouls = 0;
                        Application.LoadLevel("level_1");
                    }
                    else if (name == "Exit")
                    {
                        Application.Quit();
                    }
                }
                else if (hit.collider && hit.transform.name == "No")
                {
                    isDialogOpened = false;
                }
            }

            // Escape, like No, closes any dialog without acting.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                isDialogOpened = false;
            }
        }

        // Play resumes only if the pause screen is hidden; otherwise timeScale stays 0 until Pause
        // is tapped.
        if (!pause.activeSelf)
        {
            isEggsFalling = true;
        }

        dialog.SetActive(false);
        adv.SetActive(false);
        whatToDo.SetActive(false);
    }

    void PutEgg()
    {
        // Weighted draw: weights {5, 3, 2} give totalCount 10; a draw of 6 passes 5, stops at 8
        // and selects index 1, so that egg comes 3 times in 10.
        int k = Random.Range(0, totalCount);
        int weightSum = 0;

        for (int i = 0; i < eggsCount.Length; i++)
        {
            weightSum += eggsCount[i];

            if (k < weightSum)
            {
                k = i;
                break;
            }   
        }

        int count = 1;

        // In mode A an egg tagged "Anti" falls as one or two copies, since Random.Range excludes
        // its upper bound.
        if (GameStats.Stats.isGameModeA && eggs[k].tag == "Anti")
        {
            count = Random.Range(1, 3);
        }

        string s = eggs[k].name;
                       
        // Phrases is told which special egg is about to fall, by template name.
        if (s == "Bomb")
        {
            phrases.NewBomb();
        }
        else if (s == "Lightning")
        {
            phrases.NewLightning();
        }
        else if (s == "Heart")
        {
            phrases.NewHeart();
        }
        else if (s == "Glue")
        {
            phrases.NewGlue();
        }

        // Pool clones carry this suffix, so only clones of the chosen template match.
        s += "(Clone)";

        // Makes the second copy search past the one already used, so both can start from different
        // pool slots, and take another chute than the first.
        int searchFrom = 0;
        int lastChute = -1;

        for (int j = 0; j < count; j++)
        {
            // If no matching clone is free, nothing spawns this time.
            for (int i = searchFrom; i < eggsOnScene.Length; i++)
            {
                if (!eggsOnScene[i].activeSelf)
                {
                    if (eggsOnScene[i].name == s)
                    {
                        int r = Random.Range(0, 4);

                        // In mode A an ordinary egg avoids the chute whose number equals the foul
                        // count: with one foul, chute 1 is never used.
                        if (GameStats.Stats.isGameModeA && eggs[k].tag != "Anti")
                        {
                            while (r == GameStats.Stats.fouls)
                            {
                                r = Random.Range(0, 4);
                            }
                        }

                        // lastChute starts at -1, so only the second copy can be rerolled here,
                        // giving it a chute different from the first.
                        while (r == lastChute)
                        {
                            r = Random.Range(0, 4);
                        }

                        lastChute = r;
                        // The chosen chute's clip is assigned before the clone is switched on.
                        eggsAnims[i].clip = clips[r];
                        eggsOnScene[i].SetActive(true);
                        searchFrom = i + 1;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Second part of the lightning sound, invoked from Picked.
    /// </summary>
    void Lightning2()
    {
        GameStats.SoundPlayer.PlaySound("Lighting2");
    }

    /// <summary>
    /// Third part of the lightning sound, invoked from Picked.
    /// </summary>
    void Lightning3()
    {
        GameStats.SoundPlayer.PlaySound("Lighting3");
    }

    /// <summary>
    /// Handles a caught egg by clone name: bomb and lightning are fouls, glue slows play, a heart
    /// removes a foul and any other egg scores.
    /// </summary>
    void Picked(GameObject egg)
    {
        string s = egg.name;
        
        if (s == "Bomb(Clone)")
        {
            GameStats.SoundPlayer.PlaySound("Explosion");

            phrases.PickedBomb();
            wolfBomb.SetActive(true);
            lastWolf.SetActive(false);
            // lastWolf now points at the special pose, so the next SetWolf call hides it.
            lastWolf = wolfBomb;
            GameStats.Stats.wolfPose = string.Empty;
            GameStats.Stats.fouls++;
            
            // StopFalling saves the speed and sets timeScale to 1 first, so the two-second Invoke
            // runs in real seconds; the other eggs are cleared before play restarts.
            StopFalling();
            DisableAllEggs(egg);
            Invoke("StartFalling", 2f);
        }

        else if (s == "Lightning(Clone)")
        {
            GameStats.SoundPlayer.PlaySound("Lighting1");
            // With timeScale set to 1 by StopFalling below, the two later sounds come 0.3 and 0.6
            // real seconds after the first.
            Invoke("Lightning2", 0.3f);
            Invoke("Lightning3", 0.6f);

            phrases.PickedLightning();
            wolfLightning.SetActive(true);
            lastWolf.SetActive(false);
            lastWolf = wolfLightning;
            GameStats.Stats.wolfPose = string.Empty;
            GameStats.Stats.fouls++;

            StopFalling();
            DisableAllEggs(egg);
            Invoke("StartFalling", 2f);
        }

        else if (s == "Glue(Clone)")
        {
            GameStats.SoundPlayer.PlaySound("Glue");
            
            phrases.PickedGlue();

            // Glue works only above 0.75: at 1.4 one glue gives 0.9 and a second gives 0.4, while
            // at 1.0 one gives 0.5 and further glue is ignored until SpeedUp; SpeedUp comes 12
            // scaled seconds later, about 24 real seconds at 0.5.
            if (Time.timeScale > 0.75f)
            {
                SlowDown();
                Invoke("SpeedUp", 12f);    
            }
        }

        else if (s == "Heart(Clone)")
        {
            GameStats.SoundPlayer.PlaySound("Life");

            phrases.PickedHeart();

            // Fouls never drop below zero.
            if (GameStats.Stats.fouls > 0)
            {
                GameStats.Stats.fouls--;
            }
        }

        else
        {
            GameStats.SoundPlayer.PlaySound("Pick");
            
            GameStats.Stats.scores++;
            scores.text = GameStats.Stats.scores.ToString();

			// Each ordinary catch adds 0.02 to the speed until gameSpeed reaches 2.35; Update then
			// keeps the new value.
			if (gameSpeed < 2.35f)
			{
				Time.timeScale += 0.02f;
				gameSpeed = Time.timeScale;
			}
        }
    }

    /// <summary>
    /// Handles an egg that reached the ground: special eggs only produce a phrase, while an
    /// ordinary egg is a foul with the same stop, clear and two-second restart as a caught bomb.
    /// </summary>
    void Fallen(GameObject egg)
    {
        GameStats.SoundPlayer.PlaySound("Fall");
        
        string s = egg.name;

        if (s == "Bomb(Clone)")
        {
            phrases.FallenBomb();
        }

        else if (s == "Lightning(Clone)")
        {
            phrases.FallenLightning();
        }

        else if (s == "Glue(Clone)")
        {
            phrases.FallenGlue();
        }

        else if (s == "Heart(Clone)")
        {
            phrases.FallenHeart();
        }

        else
        {
            GameStats.SoundPlayer.PlaySound("WolfOops");
            
            phrases.FallenEgg();
            GameStats.Stats.fouls++;
            StopFalling();
            DisableAllEggs(egg);
            Invoke("StartFalling", 2f);   
        }
    }

    /// <summary>
    /// Takes 0.5 off the target speed; the overlay turns on with the first layer.
    /// </summary>
    void SlowDown()
    {
        gameSpeed -= 0.5f;

        if (glueLayers == 0)
        {
            glue.SetActive(true);
        }

        glueLayers++;
    }

    /// <summary>
    /// Undoes one glue layer: after two glues and the reset at 100, undoneGlueLayers is 2, so both
    /// SpeedUp calls only count it down and the speed stays at 1, while the overlay still goes off
    /// after the second.
    /// </summary>
    void SpeedUp()
    {
        if (undoneGlueLayers > 0)
        {
            undoneGlueLayers--;
        }
        else
        {
            gameSpeed += 0.5f;
        }

        glueLayers--;

        if (glueLayers == 0)
        {
            glue.SetActive(false);
        }
    }

    /// <summary>
    /// Switches off every clone except the given one, returning them to the free pool; the given
    /// egg is left as it is.
    /// </summary>
    void DisableAllEggs(GameObject egg)
    {
        for (int i = 0; i < eggsOnScene.Length; i ++)
        {
            if (egg != eggsOnScene[i])
            {
                eggsOnScene[i].SetActive(false);   
            }
        }
    }

    /// <summary>
    /// Runs two seconds after a foul; at exactly three fouls the loss screen shows and
    /// isDialogOpened blocks further Pause, mode and Escape input, otherwise the saved speed is
    /// restored and spawning resumes.
    /// </summary>
    void StartFalling()
    {
        if (GameStats.Stats.fouls == 3)
        {
            GameStats.SoundPlayer.PlaySound("Fail");

            isDialogOpened = true;
            advOnLose.SetActive(true);
        }
        else
        {
            Time.timeScale = gameSpeed;
            isEggsFalling = true;
        }
    }

    void StopFalling()
    {
        // Saves the running scale so StartFalling can restore it; timeScale 1 makes the pause
        // after a foul last real seconds.
        gameSpeed = Time.timeScale;
        Time.timeScale = 1f;
        isEggsFalling = false;
    }

    /// <summary>
    /// Shows pose i, hides the previous one and records characters 5 and 6 of the pose's name as
    /// wolfPose: a name like "Wolf_LD" would give "LD", and a name under seven characters would
    /// throw.
    /// </summary>
    void SetWolf(int i)
    {
        if (lastWolf)
        {
            lastWolf.SetActive(false);
        }
        
        wolfs[i].SetActive(true);
        lastWolf = wolfs[i];
        
        GameStats.Stats.wolfPose = wolfs[i].name[5].ToString() + wolfs[i].name[6].ToString();
    }

    /// <summary>
    /// Losing focus during play pauses like the Pause button, but without the sound.
    /// </summary>
    void OnApplicationFocus(bool f)
    {
        if (!f && isEggsFalling)
        {
            PlayerPrefs.SetInt("Scores", GameStats.Stats.scores);
            PlayerPrefs.SetInt("Fouls", GameStats.Stats.fouls);
            PlayerPrefs.SetInt("GameMode", GameStats.Stats.isGameModeA ? 0 : 1);
            
            pause.SetActive(true);
            isEggsFalling = false;
            Time.timeScale = 0f;
        }
    }
}
