/*
 * Logs its own name and the other collider's name on trigger entry.
 */
using UnityEngine;

public class Player_Test : CObjectBase {

    void OnTriggerEnter(Collider pCollider) {
        print(name + " " + pCollider.name);
    }
}
