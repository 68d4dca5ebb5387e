/*
 * A trigger volume that kills whatever enters it. DestroyableObjects go through Kill; anything
 * else has its root destroyed.
 */
using UnityEngine;

public class DestroyOut : MonoBehaviour {
    void OnTriggerEnter(Collider col) {
        var npc = col.transform.root.GetComponent<DestroyableObject>();
        if (npc) {
            npc.Kill();
        }
        else {
            Destroy(col.transform.root.gameObject);
        }
    }
}
