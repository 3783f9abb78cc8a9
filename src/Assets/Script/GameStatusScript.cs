/*
 * Keeps the game's state in static fields that any script reads and writes, and copies them every
 * frame into instance fields that the Inspector can show. It also acts on static command flags:
 * Save 1 writes the state to PlayerPrefs, Load 1 reads it back and loads the saved room, and
 * AddClassPoints 1 turns the elapsed time into class points. The first instance survives scene
 * loads and duplicates are destroyed. Every frame it also applies a screen resolution chosen by
 * screenSize.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStatusScript : MonoBehaviour
{
    private static GameStatusScript gameStatusScript;

    public static float NewGame;

    public static float MaxHealth,Health;
    public static float MaxMagic,Magic;
    public static float Defense,Attack,Power,Mana,Agility;
    public static float Exp,ExpFarm,TotalExp;
    public static float TotalClassPoints;
    public static float Load,Save;
    public static float AddClassPoints;
    public static float ClassPoints,Damage;
    public static float timer,score;

    public static float BossA,SwordB,Class,EnemyN;

    public static float WichRoom;

    public float NewGamefloat;

    public float MaxHealthfloat,Healthfloat;
    public float MaxMagicfloat,Magicfloat;
    public float Defensefloat,Attackfloat,Powerfloat,Manafloat,Agilityfloat;
    public float Expfloat,ExpFarmfloat,TotalExpfloat;
    public float TotalClassPointsfloat;

    public float BossAfloat,SwordBfloat,Classfloat,EnemyNfloat;

    public float WichRoomfloat;

    public static float screenSize;
    public float screenSizefloat;

    public static bool fullScreenOnBool;
    public bool fullScreenOnBoolbool;

    public int screenWidth,screenHeight;

    /// <summary>
    /// Each instance's Awake, including one that Start later destroys, resets screenSize to 0 and
    /// applies 1280x720 windowed.
    /// </summary>
    private void Awake() 
    {
        screenSize=0;
        screenHeight=720;
        screenWidth=1280;
        fullScreenOnBool=false;

        Screen.SetResolution(screenWidth,screenHeight,fullScreenOnBool);
    }

    /// <summary>
    /// DontDestroyOnLoad runs before the duplicate check, but any instance other than the first is
    /// destroyed right after.
    /// </summary>
    void Start()
    {
        if(gameStatusScript == null)
        {
            gameStatusScript=this;
        }
        DontDestroyOnLoad(this);

        if(gameStatusScript != this)
        {
            Destroy(gameObject);
        }    
    }

    // Update is called once per frame
    void Update()
    {
        NewGamefloat = NewGame;

        MaxHealthfloat = MaxHealth;
        Healthfloat = Health;

        MaxMagicfloat = MaxMagic;
        Magicfloat = Magic;

        Defensefloat = Defense;
        Attackfloat = Attack;
        Powerfloat = Power;
        Manafloat = Mana;
        Agilityfloat = Agility;

        Expfloat = Exp;
        TotalExpfloat = TotalExp;
        TotalClassPointsfloat = TotalClassPoints;

        BossAfloat = BossA;
        SwordBfloat = SwordB;
        EnemyNfloat = EnemyN;
        Classfloat = Class;
        ExpFarmfloat = ExpFarm;

        WichRoomfloat = WichRoom;

        fullScreenOnBoolbool = fullScreenOnBool; 
        screenSizefloat = screenSize;

        // While AddClassPoints is 0, timer counts play time. A value of 1 converts it, and any
        // other value does neither.
        if(AddClassPoints == 1)
        {
            AddClassPointsVoid();
        }
        if(AddClassPoints == 0)
        {
            timer += Time.deltaTime;
        }
        // SaveVoid leaves Save unchanged, so saving repeats every frame while Save stays 1.
        if(Save == 1)
        {
            SaveVoid();
        }
        // LoadVoid clears Load first, so a load request runs once.
        if(Load == 1)
        {
            LoadVoid();
        }

        SetResolutionVoid();
    }

    /// <summary>
    /// screenSize 0 and 2 both give 1280x720, 3 gives 890x504 and forces windowed mode, and any
    /// other value keeps the last dimensions.
    /// </summary>
    public void SetResolutionVoid()
    {
        if(screenSize == 0)
        {
            screenHeight=720;
            screenWidth=1280;
        }
        if(screenSize == 1)
        {
            screenHeight=768;
            screenWidth=1360;
        }
        if(screenSize == 2)
        {
            screenHeight=720;
            screenWidth=1280;
        }
        if(screenSize == 3)
        {
            screenHeight=504;
            screenWidth=890;
            fullScreenOnBool=false;
        }

        Screen.fullScreen=fullScreenOnBool;
        Screen.SetResolution(screenWidth,screenHeight,fullScreenOnBool);
    }

    public void SaveVoid()
    {
        PlayerPrefs.SetFloat("NewGame",NewGame);
        PlayerPrefs.SetFloat("MaxHealth",MaxHealth);
        PlayerPrefs.SetFloat("Health",Health);
        PlayerPrefs.SetFloat("MaxMagic",MaxMagic);
        PlayerPrefs.SetFloat("Magic",Magic);
        PlayerPrefs.SetFloat("Defense",Defense);
        PlayerPrefs.SetFloat("Attack",Attack);
        PlayerPrefs.SetFloat("Power",Power);
        PlayerPrefs.SetFloat("Mana",Mana);
        PlayerPrefs.SetFloat("Agility",Agility);
        PlayerPrefs.SetFloat("Exp",Exp);
        PlayerPrefs.SetFloat("ExpFarm",ExpFarm);
        PlayerPrefs.SetFloat("TotalExp",TotalExp);
        PlayerPrefs.SetFloat("TotalClassPoints",TotalClassPoints);
        PlayerPrefs.SetFloat("ClassPoints",ClassPoints);
        PlayerPrefs.SetFloat("BossA",BossA);
        PlayerPrefs.SetFloat("SwordB",SwordB);
        PlayerPrefs.SetFloat("Class",Class);
        PlayerPrefs.SetFloat("EnemyN",EnemyN);
        PlayerPrefs.SetFloat("WichRoom",WichRoom);
        PlayerPrefs.Save();
    }

    public void LoadVoid()
    {
        Load=0;
        // The WichRoom key marks that a save exists; without it nothing is loaded and the scene
        // stays. Damage, timer and score are neither saved nor loaded.
        if(PlayerPrefs.HasKey("WichRoom"))
        {
            NewGame = PlayerPrefs.GetFloat("NewGame");
            MaxHealth = PlayerPrefs.GetFloat("MaxHealth");
            Health = PlayerPrefs.GetFloat("Health");
            MaxMagic = PlayerPrefs.GetFloat("MaxMagic");
            Magic = PlayerPrefs.GetFloat("Magic");
            Defense = PlayerPrefs.GetFloat("Defense");
            Attack = PlayerPrefs.GetFloat("Attack");
            Power = PlayerPrefs.GetFloat("Power");
            Mana = PlayerPrefs.GetFloat("Mana");
            Agility = PlayerPrefs.GetFloat("Agility");
            Exp = PlayerPrefs.GetFloat("Exp");
            ExpFarm = PlayerPrefs.GetFloat("ExpFarm");
            TotalExp = PlayerPrefs.GetFloat("TotalExp");
            TotalClassPoints = PlayerPrefs.GetFloat("TotalClassPoints");
            ClassPoints = PlayerPrefs.GetFloat("ClassPoints");
            BossA = PlayerPrefs.GetFloat("BossA");
            SwordB = PlayerPrefs.GetFloat("SwordB");
            Class = PlayerPrefs.GetFloat("Class");
            EnemyN = PlayerPrefs.GetFloat("EnemyN");
            WichRoom = PlayerPrefs.GetFloat("WichRoom");
            // For example, WichRoom 12 loads "Room12".
            SceneManager.LoadScene("Room"+WichRoom);
        }
    }

    /// <summary>
    /// The base score depends on timer, and one tenth of the elapsed seconds is subtracted from it.
    /// For example, timer 700 gives score 160 and add 160-70=90, and TotalClassPoints then grows by
    /// ClassPoints+90-Damage. A timer of 0 or less matches no branch and reuses the previous score.
    /// Afterwards timer restarts from this frame's delta, and the flag and Damage are cleared.
    /// </summary>
    public void AddClassPointsVoid()
    {
        if(timer>0 && timer<=600)
        {
            score = 100;
        }
        else if(timer>600 && timer<=1500)
        {
            score = 160;
        }
        else if(timer>1500 && timer<=3500)
        {
            score = 360;
        }
        else if(timer > 3500)
        {
            score = 355;
        }

        float add = score-(timer*0.1f);

        float sum = ClassPoints + add - Damage;

        TotalClassPoints+=sum;
        timer = Time.deltaTime;
        AddClassPoints=0;
        Damage=0;
    }
}
