/*
 * Relays hits on this collider to EnemyOScript through its static SwordHit and MagicHit fields,
 * pulsing each to 1 for 0.1 s. KnockBack then blocks any new hit for another 0.1 s, so pulses are
 * at least 0.2 s apart and a Sword pulse and a Magic pulse cannot overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyOColliderBaseScript : MonoBehaviour
{
    public BoxCollider2D Colaider;

    public bool KnockBack;

    void Start() {
        KnockBack = false;
    }

    void Update() {
        
    }

    public void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("Sword")) {
            if (KnockBack == false) {
                StartCoroutine(OutOfKnockBackA());
            }
        }

        if (col.CompareTag("Magic")) {
            if (KnockBack == false) {
                StartCoroutine(OutOfKnockBackB());
            }
        }
    }

    /// <summary>
    /// Because the flags are static, every instance writes the same SwordHit value.
    /// </summary>
    IEnumerator OutOfKnockBackA() {
        KnockBack = true;
        EnemyOScript.SwordHit = 1;
        yield return new WaitForSeconds(0.1f);
        EnemyOScript.SwordHit = 0;
        yield return new WaitForSeconds(0.1f);
        KnockBack = false;
    }

    IEnumerator OutOfKnockBackB() {
        KnockBack = true;
        EnemyOScript.MagicHit = 1;
        yield return new WaitForSeconds(0.1f);
        EnemyOScript.MagicHit = 0;
        yield return new WaitForSeconds(0.1f);
        KnockBack = false;
    }
}
