/*
 * Shows a key prompt whenever the player is within OnRange of either end point, PosA or PosB, and
 * moves the player to the other end when the matching arrow key is pressed. Update measures both
 * distances each frame and starts the GoUp or GoDown coroutine. These set ButtonCooldown and
 * PlayerScript.ToEvent so that input and movement stay locked during the 0.5 s before the jump.
 * The first trip up also spawns one EnemyL, tracked through the static EnemyOnField.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Passage01Script : MonoBehaviour
{
    public float OnRange;
    Transform player;
    public float playerPosA;
    public float playerPosB;
    public Transform PosA;
    public Transform PosB;
    public float ButtonCooldown;
    public GameObject ButtonTextA;
    public GameObject ButtonTextB;
    public GameObject EnemyL;
    public Transform spawnEnemy;
    /// <summary>
    /// Static, so it is shared by every instance and reset to 0 by Start each time the scene loads;
    /// 1 means the enemy has already been spawned.
    /// </summary>
    public static float EnemyOnField;

    // Start is called before the first frame update
    void Start()
    {
        EnemyOnField = 0;
        // Overrides any inspector value, so both prompts use a fixed radius of 3 units.
        OnRange = 3;

        player = GameObject.FindGameObjectWithTag("Player").transform;

        ButtonCooldown = 0;
    }

    // Update is called once per frame
    void Update()
    {
        playerPosA = Vector2.Distance(player.position, PosA.position);
        playerPosB = Vector2.Distance(player.position, PosB.position);

        if(playerPosA < OnRange){
            ShowTextA();
            // GetKey is true for as long as the key is held, so the ButtonCooldown and ToEvent
            // checks stop a new coroutine from starting on every frame of the press.
            if(Input.GetKey("up") && ButtonCooldown == 0 && PlayerScript.ToEvent == 0){
                StartCoroutine(GoUp());
            }
        } else{
            HideTextA();
        }

        if(playerPosB < OnRange){
            ShowTextB();
            if(Input.GetKey("down") && ButtonCooldown == 0 && PlayerScript.ToEvent == 0){
                StartCoroutine(GoDown());
            }
        } else{
            HideTextB();
        }
    }

    public void ShowTextA(){
        ButtonTextA.SetActive(true);
    }

    public void ShowTextB(){
        ButtonTextB.SetActive(true);
    }

    public void HideTextA(){
        ButtonTextA.SetActive(false);
    }

    public void HideTextB(){
        ButtonTextB.SetActive(false);
    }
    public void SpawnEnemyVoid(){
        Instantiate(EnemyL, spawnEnemy.position, spawnEnemy.rotation);
    }

    IEnumerator GoUp()
    {
        ButtonCooldown = 1;
        PlayerScript.ToEvent = 1;
        // Only the first trip up since the scene started spawns an enemy; later trips find
        // EnemyOnField at 1.
        if(EnemyOnField == 0){
            SpawnEnemyVoid();
        }
        EnemyOnField = 1;

        yield return new WaitForSeconds(0.5f);
        player.position = PosB.position;
        yield return new WaitForSeconds(0.1f);
        // The cooldown clears at 0.6 s, but the ToEvent check in Update still blocks a new trip
        // until ToEvent clears at 0.7 s.
        ButtonCooldown = 0;
        yield return new WaitForSeconds(0.1f);
        PlayerScript.ToEvent = 0;
    }

    IEnumerator GoDown()
    {
        ButtonCooldown = 1;
        PlayerScript.ToEvent = 1;
        yield return new WaitForSeconds(0.5f);
        player.position = PosA.position;
        yield return new WaitForSeconds(0.1f);
        ButtonCooldown = 0;
        yield return new WaitForSeconds(0.1f);
        PlayerScript.ToEvent = 0;
    }
}
