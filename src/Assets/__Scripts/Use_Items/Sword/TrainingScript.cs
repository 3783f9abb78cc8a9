/*
 * Runs a training room that spawns Dummy copies at random points until the shared DummyAmount
 * count reaches 25, then fades out and loads the scene named "Room" plus wichRoom. Update picks a
 * spawn point and delay whenever no spawn is pending, and canSpawnCooldown waits and spawns;
 * ClearLevel runs once, guarded by cleared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class TrainingScript : MonoBehaviour
{
    public GameObject Dummy;
    public int randomPos;
    public Transform[] Pos;
    public float canSpawn;
    public float spawnCooldown;
    public float cleared;

    public static float DummyAmount;

    public float wichRoom;

    // Start is called before the first frame update
    void Start()
    {
        canSpawn = 0;
        DummyAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // canSpawn is set to 1 before the wait, so randomPos stays unchanged until that spawn uses
        // it.
        if(canSpawn == 0)
        {
            // Both bounds are integers, so the delay is 0, 1 or 2 and the coroutine waits 1 to 3
            // s; randomPos needs Pos to hold at least six points.
            spawnCooldown = Random.Range(0, 3);
            randomPos = Random.Range(0, 6);
            StartCoroutine(canSpawnCooldown());
        }

        if(DummyAmount >= 25 && cleared == 0)
        {
            StartCoroutine(ClearLevel());
        }
        
    }

    public void SpawnDummyVoid()
    {
        Instantiate(Dummy, Pos[randomPos].position, Pos[randomPos].rotation);
    }


    IEnumerator canSpawnCooldown()
    {

        canSpawn = 1;

        yield return new WaitForSeconds(1 + spawnCooldown);

        SpawnDummyVoid();



        canSpawn = 0;

    }

    public void LoadSceneVoid()
    {
        // The float turns into text in the scene name, so a wichRoom of 36 loads "Room36".
        SceneManager.LoadScene("Room" + wichRoom);
    }

    IEnumerator ClearLevel()
    {
        cleared = 1;
        DummyAmount = 25;
        PlayerScript.ToEvent = 1;
        TransitionScript.ExitPanel = 1;
        yield return new WaitForSeconds(0.1f);
        TransitionScript.ExitPanel = 0;
        yield return new WaitForSeconds(1.5f);

        MusicScript.wichSong = 3;
        MusicScript.OnPlay = 0;

        LoadSceneVoid();
    }


}
