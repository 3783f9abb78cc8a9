/*
 * A room entrance: while the player is within OnRange, it shows a prompt and up/down hints chosen
 * by wichFloor, and the up or down key loads scene "Room"+wichRoom or "Room"+wichRoomB. wichFloor
 * 1 allows only up, 2 only down, 3 both, and 0 neither. Before loading, PassFloat is written into
 * GameStatusScript.AddClassPoints, which GameStatusScript acts on in its own Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class EntraceAScript : MonoBehaviour
{

    private Transform player;
    public float playerPos;
    public float OnRange;

    public float  wichFloor,wichRoom,wichRoomB,TextRead;

    public GameObject ButtonText,UpText,DownText;

    public float ButtonCooldown,PassFloat;    
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        TextRead=0;
        ButtonCooldown=0;
        HideSignalText();
    }

    // Update is called once per frame
    void Update()
    {
        playerPos = Vector2.Distance(player.position,transform.position);

        // TextRead must be 0; Start sets it to 0.
        if(playerPos <= OnRange && TextRead == 0)
        {
            ShowText();
            ShowSignalText();
            // GetKey is true every frame the key is held, so the 0.2 s ButtonCooldown stops
            // repeated triggers. PlayerScript.ToEvent must be 0.
            if(Input.GetKey("up") && ButtonCooldown == 0 && PlayerScript.ToEvent == 0)
            {
                if(wichFloor == 1)
                {
                    ChangeSceneVoid();
                }
                if(wichFloor == 3)
                {
                    ChangeSceneVoid();
                }
                // The cooldown starts even when wichFloor does not allow this direction.
                StartCoroutine(ButtonCooldownVoid());
            }
            if(Input.GetKey("down") && ButtonCooldown == 0 && PlayerScript.ToEvent == 0)
            {
                if(wichFloor == 2)
                {
                    ChangeSceneVoidB();
                }
                if(wichFloor == 3)
                {
                    ChangeSceneVoidB();
                }
                StartCoroutine(ButtonCooldownVoid());
            }
        }
        else
        {
            HideText();
            HideSignalText();
        }

    }

        public void ChangeSceneVoid()
    {
        // A PassFloat of 1 makes GameStatusScript convert its timer into class points on its next
        // Update, while 0 lets its timer keep running.
        GameStatusScript.AddClassPoints=PassFloat;
        // A float concatenates without decimals when whole; for example wichRoom 5 loads "Room5".
        SceneManager.LoadScene("Room"+wichRoom);
    }
        public void ChangeSceneVoidB()
    {
        GameStatusScript.AddClassPoints=PassFloat;
        SceneManager.LoadScene("Room"+wichRoomB);
    }

    IEnumerator ButtonCooldownVoid()
    {
        ButtonCooldown = 1;
        yield return new WaitForSeconds(0.2f);
        ButtonCooldown = 0;
    }

    public void ShowText()
    {
        ButtonText.SetActive(true);
    }

    public void HideText()
    {
        ButtonText.SetActive(false);
    }

    public void ShowSignalText()
    {
        if(wichFloor == 0)
        {
            UpText.SetActive(false);
            DownText.SetActive(false);
        }
        if(wichFloor == 1)
        {
            UpText.SetActive(true);
            DownText.SetActive(false);
        }
        if(wichFloor == 2)
        {
            UpText.SetActive(false);
            DownText.SetActive(true);
        }
        if(wichFloor == 3)
        {
            UpText.SetActive(true);
            DownText.SetActive(true);
        }
    }

    public void HideSignalText()
    {
        UpText.SetActive(false);
        DownText.SetActive(false);
    }

}
