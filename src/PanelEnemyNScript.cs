/*
 * Shows one image for each range of the shared counter GameStatusScript.EnemyN. Each frame it
 * activates Images[wichImage] and hides that image's direct neighbours.
 */
using UnityEngine;

public class PanelEnemyNScript : MonoBehaviour
{
    public GameObject[] Images;
    public int wichImage;
    void Start()
    {
        DeactiveImages();
        if(GameStatusScript.EnemyN == 0f)
        {
            wichImage = 0;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Ranges: 1–2 gives 1, 3–4 gives 2, 5 gives 3, 6–7 gives 4, 8–9 gives 5, 10–12 gives 6, 13
        // gives 7, 14 gives 8 and 15 gives 9. Values matching none of these, including 0 and
        // anything above 15, leave wichImage unchanged.
        if(GameStatusScript.EnemyN > 0 && GameStatusScript.EnemyN <= 2)
        {
            wichImage = 1;
        }
         if(GameStatusScript.EnemyN > 2 && GameStatusScript.EnemyN <= 4)
        {
            wichImage = 2;
        }
         if(GameStatusScript.EnemyN == 5)
        {
            wichImage = 3;
        }
         if(GameStatusScript.EnemyN > 5 && GameStatusScript.EnemyN <= 7)
        {
            wichImage = 4;
        }
         if(GameStatusScript.EnemyN > 7 && GameStatusScript.EnemyN <= 9)
        {
            wichImage = 5;
        }
         if(GameStatusScript.EnemyN > 9 && GameStatusScript.EnemyN <= 12)
        {
            wichImage = 6;
        }
         if(GameStatusScript.EnemyN == 13)
        {
            wichImage = 7;
        }
         if(GameStatusScript.EnemyN == 14)
        {
            wichImage = 8;
        }
         if(GameStatusScript.EnemyN == 15)
        {
            wichImage = 9;
        }
        Images[wichImage].SetActive(true);
        // Only the two neighbours are hidden, so an image two or more steps away keeps its state.
        // For example, EnemyN 6 gives wichImage 4, which shows Images[4] and turns off Images[3]
        // and Images[5].
        if(wichImage > 0 && wichImage < 8)
        {
            Images[wichImage + 1].SetActive(false);
            Images[wichImage - 1].SetActive(false);
        }
        if(wichImage == 0)
        {
         Images[wichImage + 1].SetActive(false);
        }
         if(wichImage == 8)
        {
         Images[wichImage - 1].SetActive(false);
        }
        // When wichImage is 9, no neighbour is hidden above. It is then clamped to 8, and the next
        // frame recomputes 9 while EnemyN stays 15.
        if(wichImage >= 8)
        {
            wichImage = 8;
        }
    }
    public void DeactiveImages()
    {
         // Hides Images[0] through Images[8] in turn and leaves wichImage at 0.
         wichImage = 0;
        Images[wichImage].SetActive(false);
        wichImage ++;
        Images[wichImage].SetActive(false);
        wichImage ++;
        Images[wichImage].SetActive(false);
        wichImage ++;
        Images[wichImage].SetActive(false);
        wichImage ++;
        Images[wichImage].SetActive(false);
        wichImage ++;
        Images[wichImage].SetActive(false);
        wichImage ++;
        Images[wichImage].SetActive(false);
        wichImage ++;
        Images[wichImage].SetActive(false);
        wichImage ++;
        Images[wichImage].SetActive(false);
        wichImage = 0;
    }
}
