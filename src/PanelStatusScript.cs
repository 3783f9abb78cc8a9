/*
 * Runs the status screen, where the player spends Exp on stat upgrades and the class rank advances
 * from TotalClassPoints. Each frame Update copies stats from the static GameStatusScript into the
 * texts and advances the class when possible. It also moves the selector to Pos[wichPos] and
 * handles s to open or close the panel and up or down to move. UpgradeController then applies an x
 * press to the selected stat, and CheckItems shows or hides the sword image. All inputs share
 * ButtonCooldown, which a 0.2 s coroutine sets and clears. ToEvent is held at 1 while the panel is
 * open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PanelStatusScript : MonoBehaviour
{
    public GameObject PanelStatus;
    public GameObject CuadroSelect;
    public Transform CuadroSelectPos;
    public Transform StartPos;
    public Transform[] Pos;
    public int wichPos;
    public bool OnPanel;
    public float ButtonCooldown;
    public GameObject[] UpgradeText;
    public Text HealthCifra;
    public Text DefenseCifra;
    public Text AttackCifra;
    public Text MagicCifra;
    public Text PowerCifra;
    public Text ManaCifra;
    public Text AgilityCifra;
    public Text ExpCifra;
    public Text ClassPointsCifra;
    public AudioSource audioSource;
    public AudioClip upgradeSound;
    public GameObject SwordImage;
    public GameObject CofreImage;
    public GameObject MaterialImage;
    public GameObject ArmorImage;
    public GameObject KeyImage;
    public GameObject IdleA;
    public Text ClassUpgradeRecquired;
    /// <summary>
    /// Class thresholds for ranks 0 to 5. Because the fields are public, values set on the
    /// component in the editor replace these defaults.
    /// </summary>
    public float ClassA = 1000f;
    public float ClassR = 1250f;
    public float ClassN = 2300f;
    public float ClassAP = 3500f;
    public float ClassS = 4500f;
    public float ClassG = 5000f;
    public float wichClass;
    public float ClassPointsRecquirement;
    public Text ClassText;

    void Start()
    {
        ButtonCooldown = 0f;
        DeactivePanel();
        CuadroSelectPos.position = StartPos.position;
        // SetClassRecquirement sets wichClass again from GameStatusScript.Class on every frame.
        wichClass = GameStatusScript.Class;
    }

    // Update is called once per frame
    void Update()
    {
        HealthCifra.text = GameStatusScript.MaxHealth.ToString();
        DefenseCifra.text = GameStatusScript.Defense.ToString();
        AttackCifra.text = GameStatusScript.Attack.ToString();
        MagicCifra.text = GameStatusScript.MaxMagic.ToString();
        PowerCifra.text = GameStatusScript.Power.ToString();
        ManaCifra.text = GameStatusScript.Mana.ToString();
        AgilityCifra.text = GameStatusScript.Agility.ToString();
        ExpCifra.text = GameStatusScript.Exp.ToString();
        // The "00000" format pads to five digits, so 1250 shows as 01250.
        ClassPointsCifra.text = GameStatusScript.TotalClassPoints.ToString("00000");
        SetClassRecquirement();
        // The selector is repositioned every frame, so it follows wichPos even while the panel is
        // hidden.
        CuadroSelectPos.position = Pos[wichPos].position;
        // Opening needs ToEvent 0, so the panel cannot open over another event. ButtonCooldown
        // becomes 1 inside StartCoroutine, so the close check just below fails in the same frame
        // and one press cannot open and close the panel.
        if(Input.GetKey("s") && OnPanel == false && ButtonCooldown == 0f && PlayerScript.ToEvent == 0f)
        {
            OpenPanelVoid();
            StartCoroutine(ButtonCooldownVoid());
        }
        if(Input.GetKey("s") && OnPanel == true && ButtonCooldown == 0f)
        {
            ClosePanel();
            StartCoroutine(ButtonCooldownVoid());
        }
        if(OnPanel)
        {
             if(Input.GetKey("up") && ButtonCooldown == 0f)
             {
                 // wichPos is clamped to the range 0 to Pos.Length - 1. With the 0.2 s cooldown, a
                 // held key moves one step per 0.2 s and stops at the ends.
                 if(wichPos <= 0)
                 {
                    wichPos = 0;      
                 }else
                 {
                     wichPos--;     
                 }
                
                StartCoroutine(ButtonCooldownVoid());
             }
              if(Input.GetKey("down") && ButtonCooldown == 0f)
            {
                if(wichPos >= Pos.Length -1)
                {
                    wichPos = Pos.Length - 1;
                }else
                {
                    wichPos++;
                }
                StartCoroutine(ButtonCooldownVoid());
            }
        }
        UpgradeController();
        CheckItems();
    }
    public void SetClassRecquirement()
    {
        wichClass = GameStatusScript.Class;
        // Maps Class 0 to 5 to its threshold and name. A Class outside 0 to 5 keeps the previous
        // threshold and text.
        if(wichClass == 0f)
        {
            ClassPointsRecquirement = ClassA;
            ClassText.text = "Adventurous";
        }
        if(wichClass == 1f)
        {
            ClassPointsRecquirement = ClassR;
            ClassText.text = "Rookie";
        }
         if(wichClass == 2f)
        {
            ClassPointsRecquirement = ClassN;
            ClassText.text = "Newbie";
        }
         if(wichClass == 3f)
        {
            ClassPointsRecquirement = ClassAP;
            ClassText.text = "Apprentice";
        }
         if(wichClass == 4f)
        {
            ClassPointsRecquirement = ClassS;
            ClassText.text = "Skilled";
        }
        if(wichClass == 5f)
        {
            ClassPointsRecquirement = ClassG;
            ClassText.text = "Genius";
        }
        ClassUpgradeRecquired.text = ClassPointsRecquirement.ToString("00000");
        // Class rises by one per frame at most, up to rank 5. Example with TotalClassPoints 2400
        // and Class 0: it goes to 1 (needs 1000), then 2 (1250), then 3 (2300), and stops at 3
        // because 3500 is not reached.
        if(GameStatusScript.TotalClassPoints >= ClassPointsRecquirement && GameStatusScript.Class < 5f)
        {
            GameStatusScript.Class += 1f;
        }
    }
    public void CheckItems()
    {
        // Only a SwordB of exactly 1 shows the sword; any other value hides it.
        if(GameStatusScript.SwordB == 1f)
        {
            SwordImage.SetActive(true);
        }else
        {
            SwordImage.SetActive(false);
        }
    }
    public void PlayUpgradeSound()
    {
        audioSource.clip = upgradeSound;
        audioSource.Play();
    }
    public void UpgradeController()
    {
        // If the selected stat is below its cap, the row's hint is shown, and x with enough Exp
        // adds to the stat and deducts the cost. Rows: 0 MaxHealth +10 for 200 Exp (cap 10000), 1
        // Defense +10 for 100 (cap 1000), 2 Attack +10 for 150 (cap 800), 3 MaxMagic +10 for 150
        // (cap 9000). Rows 4 to 6: Power +10 for 1050 (cap 30), Mana +10 and MaxMagic +5 for 1250
        // (cap 20), Agility +10 for 1000 (cap 50).
        if(OnPanel)
        {
            if(wichPos == 0)
            {
                // The cap is tested before adding, so a stat can land exactly on it. Power
                // starting at the new-game value of 10 allows two upgrades: 10 to 20, then 20 to
                // 30.
                if(GameStatusScript.MaxHealth < 10000)
                {
                UpgradeText[wichPos].SetActive(true);
                if(GameStatusScript.Exp >= 200f && Input.GetKey("x") && ButtonCooldown == 0f)
                {
                    GameStatusScript.MaxHealth += 10f;
                    // UpgradeHP and UpgradeMP are set to 1 for PlayerScript whenever MaxHealth or
                    // MaxMagic grows.
                    PlayerScript.UpgradeHP = 1f;
                    GameStatusScript.Exp -= 200f;
                    PlayUpgradeSound();
                     // Exp is checked against the cost first, so this step cannot push it below 0.
                     // The cooldown limits a held x to one purchase per 0.2 s.
                     StartCoroutine(ButtonCooldownVoid());
                }
                }else
                {
                UpgradeText[wichPos].SetActive(false);
                }
            }
            if(wichPos == 1)
            {
                 if(GameStatusScript.Defense < 1000)
                {
                UpgradeText[wichPos].SetActive(true);
                if(GameStatusScript.Exp >= 100f && Input.GetKey("x") && ButtonCooldown == 0f)
                {
                    GameStatusScript.Defense += 10f;
                    GameStatusScript.Exp -= 100f;
                    PlayUpgradeSound();
                     StartCoroutine(ButtonCooldownVoid());
                }
                }else
                {
                UpgradeText[wichPos].SetActive(false);
                }
            }
            if(wichPos == 2)
            {
                 if(GameStatusScript.Attack < 800)
                {
                UpgradeText[wichPos].SetActive(true);
                if(GameStatusScript.Exp >= 150f && Input.GetKey("x") && ButtonCooldown == 0f)
                {
                    GameStatusScript.Attack += 10f;
                    GameStatusScript.Exp -= 150f;
                    PlayUpgradeSound();
                     StartCoroutine(ButtonCooldownVoid());
                }
                }else
                {
                UpgradeText[wichPos].SetActive(false);
                }
            }
            if(wichPos == 3)
            {
                 if(GameStatusScript.MaxMagic < 9000)
                {
                UpgradeText[wichPos].SetActive(true);
                if(GameStatusScript.Exp >= 150f && Input.GetKey("x") && ButtonCooldown == 0f)
                {
                    GameStatusScript.MaxMagic += 10f;
                    PlayerScript.UpgradeMP = 1f;
                    GameStatusScript.Exp -= 150f;
                    PlayUpgradeSound();
                     StartCoroutine(ButtonCooldownVoid());
                }
                }else
                {
                UpgradeText[wichPos].SetActive(false);
                }
            }
            if(wichPos == 4)
            {
                 if(GameStatusScript.Power < 30)
                {
                UpgradeText[wichPos].SetActive(true);
                if(GameStatusScript.Exp >= 1050f && Input.GetKey("x") && ButtonCooldown == 0f)
                {
                    GameStatusScript.Power += 10f;
                    GameStatusScript.Exp -= 1050f;
                    PlayUpgradeSound();
                     StartCoroutine(ButtonCooldownVoid());
                }
                }else
                {
                UpgradeText[wichPos].SetActive(false);
                }
            }
            if(wichPos == 5)
            {
                 if(GameStatusScript.Mana < 20)
                {
                UpgradeText[wichPos].SetActive(true);
                // From the new-game value of 10, Mana allows exactly one upgrade, to 20.
                if(GameStatusScript.Exp >= 1250f && Input.GetKey("x") && ButtonCooldown == 0f)
                {
                    GameStatusScript.Mana += 10f;
                    GameStatusScript.MaxMagic += 5f;
                    PlayerScript.UpgradeMP = 1f;
                    GameStatusScript.Exp -= 1250f;
                    PlayUpgradeSound();
                     StartCoroutine(ButtonCooldownVoid());
                }
                }else
                {
                UpgradeText[wichPos].SetActive(false);
                }
            }
            if(wichPos == 6)
            {
                 if(GameStatusScript.Agility < 50)
                {
                UpgradeText[wichPos].SetActive(true);
                if(GameStatusScript.Exp >= 1000f && Input.GetKey("x") && ButtonCooldown == 0f)
                {
                    GameStatusScript.Agility += 10f;
                    GameStatusScript.Exp -= 1000f;
                    PlayUpgradeSound();
                     StartCoroutine(ButtonCooldownVoid());
                }
                }else
                {
                UpgradeText[wichPos].SetActive(false);
                }
            }

        // Each branch hides every hint except UpgradeText[wichPos], so at most the selected row's
        // hint is visible. The indices used require at least seven entries.
        if(wichPos == 0)
        {
            UpgradeText[wichPos + 1].SetActive(false);
            UpgradeText[wichPos + 2].SetActive(false);
            UpgradeText[wichPos + 3].SetActive(false);
            UpgradeText[wichPos + 4].SetActive(false);
            UpgradeText[wichPos + 5].SetActive(false);
            UpgradeText[wichPos + 6].SetActive(false);
        }
        if(wichPos == 1)
        {
            UpgradeText[wichPos - 1].SetActive(false);
            UpgradeText[wichPos + 1].SetActive(false);
            UpgradeText[wichPos + 2].SetActive(false);
            UpgradeText[wichPos + 3].SetActive(false);
            UpgradeText[wichPos + 4].SetActive(false);
            UpgradeText[wichPos + 5].SetActive(false);
        }
        if(wichPos == 2)
        {
            UpgradeText[wichPos - 1].SetActive(false);
            UpgradeText[wichPos - 2].SetActive(false);
            UpgradeText[wichPos + 1].SetActive(false);
            UpgradeText[wichPos + 2].SetActive(false);
            UpgradeText[wichPos + 3].SetActive(false);
            UpgradeText[wichPos + 4].SetActive(false);
        }
        if(wichPos == 3)
        {
            UpgradeText[wichPos - 1].SetActive(false);
            UpgradeText[wichPos - 2].SetActive(false);
            UpgradeText[wichPos - 3].SetActive(false);
            UpgradeText[wichPos + 1].SetActive(false);
            UpgradeText[wichPos + 2].SetActive(false);
            UpgradeText[wichPos + 3].SetActive(false);
        }
        if(wichPos == 4)
        {
            UpgradeText[wichPos - 1].SetActive(false);
            UpgradeText[wichPos - 2].SetActive(false);
            UpgradeText[wichPos - 3].SetActive(false);
            UpgradeText[wichPos - 4].SetActive(false);
            UpgradeText[wichPos + 1].SetActive(false);
            UpgradeText[wichPos + 2].SetActive(false);
        }
        if(wichPos == 5)
        {
            UpgradeText[wichPos - 1].SetActive(false);
            UpgradeText[wichPos - 2].SetActive(false);
            UpgradeText[wichPos - 3].SetActive(false);
            UpgradeText[wichPos - 4].SetActive(false);
            UpgradeText[wichPos - 5].SetActive(false);
            UpgradeText[wichPos + 1].SetActive(false);
        }
        if(wichPos == 6)
        {
            UpgradeText[wichPos - 1].SetActive(false);
            UpgradeText[wichPos - 2].SetActive(false);
            UpgradeText[wichPos - 3].SetActive(false);
            UpgradeText[wichPos - 4].SetActive(false);
            UpgradeText[wichPos - 5].SetActive(false);
            UpgradeText[wichPos - 6].SetActive(false);
        }
        }
    }
    public void DeactivePanel()
    {
        PanelStatus.SetActive(false);
        OnPanel = false;
        wichPos = 0;
    }
    /// <summary>
    /// Unlike DeactivePanel, which Start uses, this also sets ToEvent back to 0, returning control
    /// to the player.
    /// </summary>
    public void ClosePanel()
    {
        PanelStatus.SetActive(false);
        OnPanel = false;
        wichPos = 0; 
        PlayerScript.ToEvent = 0f;
    }
    public void OpenPanelVoid()
    {
        PanelStatus.SetActive(true);
        OnPanel = true;
        PlayerScript.ToEvent = 1f;
    }
    IEnumerator ButtonCooldownVoid()
    {
        ButtonCooldown = 1f;
        yield return new WaitForSeconds(.2f);
        ButtonCooldown = 0f;
    }
}
