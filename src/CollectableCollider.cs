/*
 * Links a collider object back to the collectable that owns it; that collectable sets the link in
 * its Start.
 */
using UnityEngine;

public class CollectableCollider : MonoBehaviour {

    private AbstractCollectable collectable;
	
	public void SetCollectable(AbstractCollectable pCollectable) {
        collectable = pCollectable;
    }

    public AbstractCollectable GetCollectable() {
		return collectable;
	}
}
