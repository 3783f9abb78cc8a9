/*
 * Runs a report screen in timed stages: mission type, report text, then a quiz offering up to five
 * answer buttons. Choosing an answer adds Exp and that answer's class points to GameStatusScript,
 * hides the quiz, and after 7 s allows skipping. Pressing x then saves the target room, pulses the
 * exit transition, selects the music and loads the scene "Room" + wichRoom. ButtonCooldown works
 * as the state gate: 2 during the intro, 1 after an answer, 3 once leaving starts, and 0 when
 * input is accepted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReportScript : MonoBehaviour
{
    public float AnswerA;
    public float AnswerB;
    public float AnswerC;
    public float AnswerD;
    public float AnswerE;
    public float wichRoom;
    public float Exp;
    public GameObject ButtonA;
    public GameObject ButtonB;
    public GameObject ButtonC;
    public GameObject ButtonD;
    public GameObject ButtonE;
    /// <summary>
    /// Number of answer buttons to show, from 0 to 5. For example, 3 shows buttons A, B and C and
    /// hides D and E.
    /// </summary>
    public float answerButton;
    public float ButtonCooldown;

    public GameObject MissionTypeText;
    public GameObject ReportText;
    public GameObject Quiz;
    public GameObject NextMissionText;
    /// <summary>
    /// Set to 1 by ShowNextMissionTextVoid once the next mission text has been shown for 5 s;
    /// before that, x does nothing.
    /// </summary>
    public float canSkip;
    public GameObject ButtonText;

    // Start is called before the first frame update
    void Start()
    {
        ButtonText.SetActive(false);
        // The coroutine runs to its first wait immediately, so every text starts hidden and
        // ButtonCooldown is 2 before the first frame. The answer buttons are then shown or hidden
        // below, but they sit inside Quiz, which appears only after 5.5 s.
        StartCoroutine(DoAQuiz());
        if(answerButton > 0){
            ButtonA.SetActive(true);
        } else {
            ButtonA.SetActive(false);
        }
        if(answerButton > 1){
            ButtonB.SetActive(true);
        } else {
            ButtonB.SetActive(false);
        }
        if(answerButton > 2){
            ButtonC.SetActive(true);
        } else {
            ButtonC.SetActive(false);
        }
        if(answerButton > 3){
            ButtonD.SetActive(true);
        } else {
            ButtonD.SetActive(false);
        }
        if(answerButton > 4){
            ButtonE.SetActive(true);
        } else {
            ButtonE.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(canSkip == 1){
            ShowButtonText();
            // Leaving is only possible when ButtonCooldown is 0. ChangeSceneVoid sets it to 3
            // right away, so holding x starts the scene change only once.
            if(Input.GetKey("x") && ButtonCooldown == 0){
               StartCoroutine(ChangeSceneVoid());
            }
        }
    }

    IEnumerator DoAQuiz(){
        ButtonCooldown = 2;
        MissionTypeText.SetActive(false);
        ReportText.SetActive(false);
        Quiz.SetActive(false);
        NextMissionText.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        MissionTypeText.SetActive(true);

        yield return new WaitForSeconds(2f);
        ReportText.SetActive(true);

        yield return new WaitForSeconds(3f);
        Quiz.SetActive(true);

        // Answer buttons start working only once the quiz is visible, 5.5 s after the scene
        // starts.
        ButtonCooldown = 0;
    }

    public void ShowNextMissionText(){
        NextMissionText.SetActive(true);
    }

    public void ShowButtonText(){
        ButtonText.SetActive(true);
    }

    IEnumerator ShowNextMissionTextVoid(){
        ButtonCooldown = 1;
        Quiz.SetActive(false);
        yield return new WaitForSeconds(2f);
        ShowNextMissionText();
        yield return new WaitForSeconds(5f);
        // canSkip and the cooldown reset together, so x is accepted at the same moment the skip
        // prompt appears.
        canSkip = 1;
        ButtonCooldown = 0;

    }

    IEnumerator ChangeSceneVoid(){
        ButtonCooldown = 3;

        // Save is held at 1 for 0.1 s and then cleared, as a one-shot save request that includes
        // the destination room.
        GameStatusScript.WichRoom = wichRoom;
        GameStatusScript.Save = 1;
        yield return new WaitForSeconds(0.1f);
        GameStatusScript.Save = 0;
        // ExitPanel is raised for the 1.5 s before the scene loads.
        TransitionScript.ExitPanel = 1;
        yield return new WaitForSeconds(1.5f);
        TransitionScript.ExitPanel = 0;
        
        LoadSong();
        LoadSceneVoid();
    }
    public void LoadSong(){
        // Each room range selects a song and resets OnPlay to 0. For example, room 30 falls in
        // 29–34 and selects song 3. Room 26 only sets OnPlay to -1, and rooms outside every range
        // leave the music unchanged.
        if(GameStatusScript.WichRoom == 93){
            MusicScript.wichSong = 0;
            MusicScript.OnPlay = 0;
        }
        if(GameStatusScript.WichRoom >= 94 && GameStatusScript.WichRoom <= 96){
            MusicScript.wichSong = 0;
            MusicScript.OnPlay = 0;
        }
        if(GameStatusScript.WichRoom >= 0 && GameStatusScript.WichRoom <= 18){
            MusicScript.wichSong = 2;
            MusicScript.OnPlay = 0;
        }
        if(GameStatusScript.WichRoom == 28){
            MusicScript.wichSong = 2;
            MusicScript.OnPlay = 0;
        }
        if(GameStatusScript.WichRoom == 92){
            MusicScript.wichSong = 2;
            MusicScript.OnPlay = 0;
        }
        if(GameStatusScript.WichRoom >= 97 && GameStatusScript.WichRoom <= 99){
            MusicScript.wichSong = 2;
            MusicScript.OnPlay = 0;
        }
        if(GameStatusScript.WichRoom >= 21 && GameStatusScript.WichRoom <= 24){
            MusicScript.wichSong = 3;
            MusicScript.OnPlay = 0;
        }        
        if(GameStatusScript.WichRoom == 27){
            MusicScript.wichSong = 3;
            MusicScript.OnPlay = 0;
        }
        if(GameStatusScript.WichRoom >= 29 && GameStatusScript.WichRoom <= 34){
            MusicScript.wichSong = 3;
            MusicScript.OnPlay = 0;
        }
        if(GameStatusScript.WichRoom == 36){
            MusicScript.wichSong = 3;
            MusicScript.OnPlay = 0;
        }

        if(GameStatusScript.WichRoom == 26){
            MusicScript.OnPlay = -1;
        }
    }

    public void LoadSceneVoid(){
        // The float is turned into text for the scene name; for example, wichRoom 18 gives
        // "Room18".
        SceneManager.LoadScene("Room" + wichRoom);
        
    }

    public void AnswerAButton(){
        // The cooldown check accepts only one answer: it sets ButtonCooldown to 1 at once, which
        // blocks every answer button until the skip stage.
        if(ButtonCooldown == 0){
        GameStatusScript.Exp = GameStatusScript.Exp + Exp;
        GameStatusScript.AddClassPoints = 1;
        GameStatusScript.ClassPoints = GameStatusScript.ClassPoints + AnswerA;
        ButtonCooldown = 1;

        StartCoroutine(ShowNextMissionTextVoid());

        }
    }
    public void AnswerbButton(){
        if(ButtonCooldown == 0){
        GameStatusScript.Exp = GameStatusScript.Exp + Exp;
        GameStatusScript.AddClassPoints = 1;
        GameStatusScript.ClassPoints = GameStatusScript.ClassPoints + AnswerB;
        ButtonCooldown = 1;

        StartCoroutine(ShowNextMissionTextVoid());
        }
    }
    public void AnswerCButton(){
        if(ButtonCooldown == 0){
        GameStatusScript.Exp = GameStatusScript.Exp + Exp;
        GameStatusScript.AddClassPoints = 1;
        GameStatusScript.ClassPoints = GameStatusScript.ClassPoints + AnswerC;
        ButtonCooldown = 1;

        StartCoroutine(ShowNextMissionTextVoid());
        }        
    }
    public void AnswerDButton(){
        if(ButtonCooldown == 0){
        GameStatusScript.Exp = GameStatusScript.Exp + Exp;
        GameStatusScript.AddClassPoints = 1;
        GameStatusScript.ClassPoints = GameStatusScript.ClassPoints + AnswerD;
        ButtonCooldown = 1;

        StartCoroutine(ShowNextMissionTextVoid());
        }        
    }
    public void AnswerEButton(){
        if(ButtonCooldown == 0){
        GameStatusScript.Exp = GameStatusScript.Exp + Exp;
        GameStatusScript.AddClassPoints = 1;
        GameStatusScript.ClassPoints = GameStatusScript.ClassPoints + AnswerE;
        ButtonCooldown = 1;

        StartCoroutine(ShowNextMissionTextVoid());
        }        
    }
}
