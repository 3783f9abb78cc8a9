/*
 * Runs a real-time boss fight: once the player comes within OnRange of this object, a battle panel
 * opens, music loops and the boss attacks on a random timer while the player picks Attack, Heal or
 * Magic with the up, down and x keys. StartBattle is the state that Update and every coroutine
 * share: 0 waiting for the player, 1 fighting, 2 fight ended this frame, 3 cleared or already
 * beaten. Update polls input, moves the selection box, starts the enemy attack loop and checks
 * both HP totals each frame, while coroutines do the timed work. A win pays experience and class
 * points into GameStatusScript and loads Room36; a loss shows the defeat panel and returns to
 * MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;
using System.Collections;

public class StageBossAScript : MonoBehaviour
{
    public Animator BossAnimator;
    /// <summary>
    /// Distance in world units below which the fight starts; Start overwrites any inspector value
    /// with 2.
    /// </summary>
    public float OnRange;
    /// <summary>
    /// Holds a distance to the player, not a position, recomputed every frame in Update.
    /// </summary>
    public float playerPos;
    Transform player;

    /// <summary>
    /// Battle state, see the states above; every action button, the enemy attack loop and the HP
    /// checks only run while it is 1.
    /// </summary>
    public float StartBattle;

    public GameObject PanelBattle;

    public AudioSource audioSourceMusic;
    public AudioClip soundStage;

    public float BossHP;

    public bool BossDefeat;

    /// <summary>
    /// Set to 1 for the whole length of a player action coroutine, so none of the three actions can
    /// start until it returns to 0.
    /// </summary>
    public float ButtonCooldown;
    public GameObject BGA;
    public GameObject BGB;
    public GameObject BGC;
    public GameObject BGD;
    public Image BGASprite;
    public Image BGBSprite;
    public Image BGCSprite;
    public Image BGDSprite;
    public bool Attacking;
    public bool Healing;
    public bool Magic;
    public AudioSource audioSource;
    public AudioClip soundAttack;
    public AudioClip soundHeal;
    public AudioClip soundMagic;
    public AudioClip soundDamage;

    public GameObject EAttackA;
    public GameObject EAttackB;
    public GameObject EAttackC;
    public Image EAttackASprite;
    public Image EAttackBSprite;
    public Image EAttackCSprite;
    /// <summary>
    /// 0, 1 or 2, chosen per enemy attack to pick the effect object and the damage.
    /// </summary>
    public int RandomAttack;
    /// <summary>
    /// Extra whole seconds (3 to 5) the enemy waits after an attack's fade before the next one.
    /// </summary>
    public int AttackCooldown;
    /// <summary>
    /// True while EAttackVoid runs; Update only starts a new enemy attack when it is false, so at
    /// most one runs at a time.
    /// </summary>
    public bool EAttack;

    /// <summary>
    /// Copied from GameStatusScript in Start; this script changes only these fields and does not
    /// write them back.
    /// </summary>
    public float PlayerHP;
    public float PlayerMP;

    public Text BossHPText;
    public Text PlayerHPText;
    public Text PlayerMPText;

    public AudioClip soundClear;
    public AudioSource audioSourceB;

    public GameObject PanelDefeat;

    /// <summary>
    /// Rewards paid on a win; ClassPointsB replaces ClassPoints when experience farming is on.
    /// </summary>
    public float ClassPoints;
    public float ClassPointsB;
    public float Exp;

    public GameObject HPText;
    public GameObject MPText;
    public GameObject HPCifra;
    public GameObject MPCifra;

    /// <summary>
    /// Needs at least three entries; index 0, 1 and 2 are the box positions for Attack, Heal and
    /// Magic.
    /// </summary>
    public Transform[] selectPos;
    public GameObject cuadroSelect;

    public int wichSelectPos;

    /// <summary>
    /// 1 for 0.2 s after each up or down step, so a held key moves the selection about five times a
    /// second instead of every frame.
    /// </summary>
    public float ButtonCooldownSelect;
    

    // Start is called before the first frame update
    void Start()
    {
        wichSelectPos = 0;
        ButtonCooldownSelect = 0;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        OnRange = 2f;

        StartBattle = 0;
        PanelBattle.SetActive(false);

        BGA.SetActive(true);
        BGB.SetActive(false);
        BGC.SetActive(false);
        BGD.SetActive(false);

        EAttackA.SetActive(false);
        EAttackB.SetActive(false);
        EAttackC.SetActive(false);

        BossAnimator.SetBool("Attack", false);
        BossDefeat = false;

        ButtonCooldown = 0;
        Attacking = false;
        Healing = false;
        Magic = false;

        EAttack = false;
        EAttackA.SetActive(true);
        EAttackB.SetActive(true);
        EAttackC.SetActive(true);

        BossHP = 300;

        // HP and MP start from the values GameStatusScript holds when the scene loads.
        PlayerHP = GameStatusScript.Health;
        PlayerMP = GameStatusScript.Magic;

        PanelDefeat.SetActive(false);

        ClassPoints = 900;
        ClassPointsB = 1750;
        Exp = 450;

        // A boss already beaten skips straight to state 3, so the range check in Update never
        // starts the fight again.
        if (GameStatusScript.BossA == 1)
        {
            StartBattle = 3;
        }

        HPText.SetActive(false);
        MPText.SetActive(false);
        HPCifra.SetActive(false);
        MPCifra.SetActive(false);

        MusicScript.OnPlay=-1;

    }

    // Update is called once per frame
    void Update()
    {

        // Positions the box before this frame's clamp, but the index was clamped at the end of the
        // previous frame, so it is always 0 to 2 here.
        cuadroSelect.transform.position = selectPos[wichSelectPos].position;

        // Up lowers the index and down raises it; the clamps below keep it in 0 to 2, so pressing
        // up on Attack leaves it at 0.
        if (Input.GetKey("up") && ButtonCooldownSelect == 0)
        {
            wichSelectPos--;
            StartCoroutine(ButtonCooldownSelectVoid());
        }

        if (Input.GetKey("down") && ButtonCooldownSelect == 0)
        {
            wichSelectPos++;
            StartCoroutine(ButtonCooldownSelectVoid());
        }

        if(wichSelectPos <= 0)
        {
            wichSelectPos = 0;
        }
        
        if(wichSelectPos >= 2)
        {
            wichSelectPos = 2;
        }

        // Holding x fires every frame, but each action sets ButtonCooldown to 1 before its first
        // wait, so one press starts only one action.
        if(wichSelectPos == 0 && Input.GetKey("x") && ButtonCooldown == 0)
        {
            AttackButton();
        }
        
        if (wichSelectPos == 1 && Input.GetKey("x") && ButtonCooldown == 0)
        {
            HealButton();
        }
        
        if (wichSelectPos == 2 && Input.GetKey("x") && ButtonCooldown == 0)
        {
            UseMagicButton();
        }

        playerPos = Vector2.Distance(player.position, transform.position);

        // StartBattleVoid sets StartBattle to 1 before its first wait, so this condition is false
        // from the next frame and the coroutine starts once.
        if (playerPos < OnRange && StartBattle == 0)
        {
            StartCoroutine(StartBattleVoid());
        }


        // Each time the previous enemy attack finishes, EAttack drops to false and a new one
        // starts on the next frame, giving a continuous loop until the fight leaves state 1.
        if (EAttack == false && StartBattle == 1)
        {
            StartCoroutine(EAttackVoid());
        }

        BossHPText.text = BossHP.ToString();
        PlayerHPText.text = PlayerHP.ToString();
        PlayerMPText.text = PlayerMP.ToString();

        // The win check runs before the loss check; setting state 2 makes the loss check below
        // fail in the same frame, so a frame where both HP totals reach zero counts as a win.
        if (BossHP <= 0 && StartBattle == 1)
        {
            BossHP = 0;
            StartBattle = 2;
            PlayClearLevel();
            StartCoroutine(ClearLevelVoid());
        }

        if(PlayerHP <= 0 && StartBattle == 1)
        {
            StartBattle = 2;
            StartCoroutine(DefeatVoid());
        }

        // Clamps MP at zero; the action buttons also refuse any action whose cost is more than the
        // MP left.
        if(PlayerMP <= 0 && StartBattle == 1)
        {
            PlayerMP = 0;
        }

    }

    public void BackToMenuVoid()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Keeps the defeat panel up for 2.5 s, asks TransitionScript for its fade by pulsing
    /// ExitPanel, then loads MainMenu 1.6 s after the pulse, once the 0.7 s fade has fully darkened
    /// the screen.
    /// </summary>
    public IEnumerator DefeatVoid()
    {
        PanelDefeat.SetActive(true);
        yield return new WaitForSeconds(2.5f);
        TransitionScript.ExitPanel = 1;
        yield return new WaitForSeconds(0.1f);
        TransitionScript.ExitPanel = 0;
        yield return new WaitForSeconds(1.5f);
        PanelDefeat.SetActive(false);
        BackToMenuVoid();

    }

    public void LoadSceneVoid()
    {
        SceneManager.LoadScene("Room36");
    }

    public IEnumerator ClearLevelVoid()
    {
        // Moves the state past 2 at once, so nothing in Update reacts to the finished fight again.
        StartBattle = 3;

        yield return new WaitForSeconds(5f);

        TransitionScript.ExitPanel = 1;
        yield return new WaitForSeconds(0.1f);
        TransitionScript.ExitPanel = 0;
        yield return new WaitForSeconds(1.5f);

        // With ExpFarm at 1 the player gets 900 experience and 1750 class points, otherwise 450
        // and 900.
        if (GameStatusScript.ExpFarm == 1)
        {
            GameStatusScript.Exp += (Exp * 2);
            GameStatusScript.ClassPoints += ClassPointsB;
        }
        else
        {
            GameStatusScript.Exp += Exp;
            GameStatusScript.ClassPoints += ClassPoints;
        }

        // TotalExp always gets the base 450, even when farming doubles the experience paid.
        GameStatusScript.TotalExp += Exp;
        // Marks the boss as beaten so Start skips the fight on later loads of this scene.
        GameStatusScript.BossA = 1;

        LoadSceneVoid();
    }

    IEnumerator ButtonCooldownSelectVoid()
    {
        ButtonCooldownSelect = 1;
        yield return new WaitForSeconds(0.2f);
        ButtonCooldownSelect = 0;
    }


    public void PlaySoundAttack()
    {
        audioSource.clip = soundAttack;
        audioSource.Play();
    }

    public void PlaySoundHeal()
    {
        audioSource.clip = soundHeal;
        audioSource.Play();
    }

    public void PlaySoundMagic()
    {
        audioSource.clip = soundMagic;
        audioSource.Play();
    }

    public void PlaySoundDamage()
    {
        audioSourceB.clip = soundDamage;
        audioSourceB.Play();
    }

    /// <summary>
    /// Battle music loops; PlayClearLevel swaps the same source to the clear clip without looping.
    /// </summary>
    public void PlayMusic()
    {
        audioSourceMusic.clip = soundStage;
        audioSourceMusic.loop = true;
        audioSourceMusic.Play();
    }

    public void PlayClearLevel()
    {
        audioSourceMusic.clip = soundClear;
        audioSourceMusic.loop = false;
        audioSourceMusic.Play();
    }

    public void OpenPanelVoid()
    {
        PanelBattle.SetActive(true);
    }

    /// <summary>
    /// The 0.5 s delay passes before the panel opens and the music starts, while the fight state is
    /// already 1 and the enemy loop can begin.
    /// </summary>
    public IEnumerator StartBattleVoid()
    {
        StartBattle = 1;
        PlayerScript.ToEvent = 1;

        yield return new WaitForSeconds(0.5f);
        OpenPanelVoid();
        PlayMusic();
        BossAnimator.SetBool("Attack", true);
    }

    /// <summary>
    /// Setting wichSelectPos moves the selection box to this action when the method is called from
    /// outside the key handling; the same holds for the heal and magic buttons.
    /// </summary>
    public void AttackButton()
    {
        if (Attacking == false && ButtonCooldown == 0 && StartBattle == 1)
        {
            wichSelectPos = 0;
            StartCoroutine(AttackVoid());
        }
    }

    public void HealButton()
    {
        // Heal costs 2 MP and is refused below that.
        if (Healing == false && ButtonCooldown == 0 && StartBattle == 1 && PlayerMP >= 2)
        {
            wichSelectPos = 1;
            StartCoroutine(HealVoid());
        }
        
    }

    public void UseMagicButton()
    {
        // Magic costs 10 MP and is refused below that.
        if (Magic == false && ButtonCooldown == 0 && StartBattle == 1 && PlayerMP >= 10)
        {
            wichSelectPos = 2;
            StartCoroutine(MagicVoid());
        }
        
    }

    /// <summary>
    /// Each player action follows the same timeline: hide BGA, apply the effect at once, show its
    /// effect image for 3 s, fade it out in four 0.1 s steps, then wait 0.5 s, so the buttons stay
    /// locked for 3.9 s.
    /// </summary>
    IEnumerator AttackVoid()
    {
        BGA.SetActive(false);
        ButtonCooldown = 1;

        Color colorA = new Color(1f, 1f, 1f, 1f);
        Color colorB = new Color(1f, 1f, 1f, 0.78431374f);
        Color colorC = new Color(1f, 1f, 1f, 0.5882353f);
        Color colorD = new Color(1f, 1f, 1f, 0.39215687f);
        Color colorE = new Color(1f, 1f, 1f, 0.19607843f);
        Color colorF = new Color(1f, 1f, 1f, 0f);

        Attacking = true;
        BGB.SetActive(true);

        // Without SwordB an attack does a flat 9 damage; with it, the integer Random.Range(5, 14)
        // adds 5 to 13, for 14 to 22 per hit.
        if (GameStatusScript.SwordB == 0)
        {
            BossHP -= 9;
        }


        if (GameStatusScript.SwordB == 1)
        {
            int randomDamage = Random.Range(5, 14);
            BossHP -= (9 + randomDamage);
        }

        BGBSprite.color = colorA;

        PlaySoundAttack();

        yield return new WaitForSeconds(3f);
        BGBSprite.color = colorB;

        yield return new WaitForSeconds(0.1f);
        BGBSprite.color = colorC;

        yield return new WaitForSeconds(0.1f);
        BGBSprite.color = colorD;

        yield return new WaitForSeconds(0.1f);
        BGBSprite.color = colorE;

        yield return new WaitForSeconds(0.1f);
        BGBSprite.color = colorF;

        BGB.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        ButtonCooldown = 0;
        Attacking = false;
        BGA.SetActive(true);
    }

    IEnumerator HealVoid()
    {
        BGA.SetActive(false);
        ButtonCooldown = 1;

        Color colorA = new Color(1f, 1f, 1f, 1f);
        Color colorB = new Color(1f, 1f, 1f, 0.78431374f);
        Color colorC = new Color(1f, 1f, 1f, 0.5882353f);
        Color colorD = new Color(1f, 1f, 1f, 0.39215687f);
        Color colorE = new Color(1f, 1f, 1f, 0.19607843f);
        Color colorF = new Color(1f, 1f, 1f, 0f);

        Healing = true;
        BGD.SetActive(true);
        BGDSprite.color = colorA;

        // Heal adds 30 HP with no upper cap in this method.
        PlayerHP += 30;
        PlayerMP -= 2;

        PlaySoundHeal();

        yield return new WaitForSeconds(3f);
        BGDSprite.color = colorB;

        yield return new WaitForSeconds(0.1f);
        BGDSprite.color = colorC;

        yield return new WaitForSeconds(0.1f);
        BGDSprite.color = colorD;

        yield return new WaitForSeconds(0.1f);
        BGDSprite.color = colorE;

        yield return new WaitForSeconds(0.1f);
        BGDSprite.color = colorF;

        BGD.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        ButtonCooldown = 0;
        Healing = false;
        BGA.SetActive(true);

    }

    IEnumerator MagicVoid()
    {
        BGA.SetActive(false);
        ButtonCooldown = 1;

        Color colorA = new Color(1f, 1f, 1f, 1f);
        Color colorB = new Color(1f, 1f, 1f, 0.78431374f);
        Color colorC = new Color(1f, 1f, 1f, 0.5882353f);
        Color colorD = new Color(1f, 1f, 1f, 0.39215687f);
        Color colorE = new Color(1f, 1f, 1f, 0.19607843f);
        Color colorF = new Color(1f, 1f, 1f, 0f);

        Magic = true;
        BGC.SetActive(true);

        // Magic trades 10 MP for a flat 6 damage to the boss.
        PlayerMP -= 10;
        BossHP -= 6;


        BGCSprite.color = colorA;

        PlaySoundMagic();

        yield return new WaitForSeconds(3f);
        BGCSprite.color = colorB;

        yield return new WaitForSeconds(0.1f);
        BGCSprite.color = colorC;

        yield return new WaitForSeconds(0.1f);
        BGCSprite.color = colorD;

        yield return new WaitForSeconds(0.1f);
        BGCSprite.color = colorE;

        yield return new WaitForSeconds(0.1f);
        BGCSprite.color = colorF;

        BGC.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        ButtonCooldown = 0;
        Magic = false;
        BGA.SetActive(true);
    }
    
    /// <summary>
    /// Runs independently of the player's actions: damage lands at the start, the effect fades over
    /// 0.6 s, then the wait adds AttackCooldown plus 0.5 s, so with AttackCooldown 4 the next
    /// attack comes 5.1 s later.
    /// </summary>
    IEnumerator EAttackVoid()
    {
        BGA.SetActive(false);
        // The integer forms of Random.Range exclude the upper bound: RandomAttack is 0 to 2 and
        // AttackCooldown is 3 to 5.
        RandomAttack = Random.Range(0, 3);
        AttackCooldown = Random.Range(3, 6);

        EAttack = true;

        // Attack 0 does 10 damage, attack 1 does 5 and attack 2 does 12; only the chosen effect
        // object is made visible.
        if(RandomAttack == 0)
        {

            EAttackA.SetActive(true);
            PlayerHP -= 10;
        }
        else if (RandomAttack == 1)
        {

            EAttackB.SetActive(true);
            PlayerHP -= 5;

        }
        else if (RandomAttack == 2)
        {

            EAttackC.SetActive(true);
            PlayerHP -= 12;

        }

        Color colorA = new Color(1f, 1f, 1f, 1f);
        Color colorB = new Color(1f, 1f, 1f, 0.78431374f);
        Color colorC = new Color(1f, 1f, 1f, 0.5882353f);
        Color colorD = new Color(1f, 1f, 1f, 0.39215687f);
        Color colorE = new Color(1f, 1f, 1f, 0.19607843f);
        Color colorF = new Color(1f, 1f, 1f, 0f);

        // All three sprites fade together, though only the active object among them shows.
        EAttackASprite.color = colorA;
        EAttackBSprite.color = colorA;
        EAttackCSprite.color = colorA;

        PlaySoundDamage();

        yield return new WaitForSeconds(0.1f);
        EAttackASprite.color = colorB;
        EAttackBSprite.color = colorB;
        EAttackCSprite.color = colorB;

        yield return new WaitForSeconds(0.1f);
        EAttackASprite.color = colorC;
        EAttackBSprite.color = colorC;
        EAttackCSprite.color = colorC;

        yield return new WaitForSeconds(0.1f);
        EAttackASprite.color = colorD;
        EAttackBSprite.color = colorD;
        EAttackCSprite.color = colorD;

        yield return new WaitForSeconds(0.1f);
        EAttackASprite.color = colorE;
        EAttackBSprite.color = colorE;
        EAttackCSprite.color = colorE;

        yield return new WaitForSeconds(0.1f);
        EAttackASprite.color = colorF;
        EAttackBSprite.color = colorF;
        EAttackCSprite.color = colorF;

        yield return new WaitForSeconds(0.1f);
        EAttackA.SetActive(false);
        EAttackB.SetActive(false);
        EAttackC.SetActive(false);


        yield return new WaitForSeconds(AttackCooldown + 0.5f);
        EAttack = false;
        BGA.SetActive(true);
    }

}
