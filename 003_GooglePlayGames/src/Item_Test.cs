/*
 * On magnetic attraction, logs and deactivates its cached game object.
 */
using UnityEngine;

public class Item_Test : CObjectBase, IMagneticListener {

    public void IOnAttracted() {
        print("OnAttracted");
        _pGameObjectCached.SetActive(false);
    }
}
