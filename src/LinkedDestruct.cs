/*
 * Destroys itself the way SelfDestruct does, then kills the linked Entity as well.
 */
using UnityEngine;

public class LinkedDestruct : SelfDestruct{
	public Entity other;

	public override void DestroyObject(){
		base.DestroyObject();

		if (other != null){
			other.Die();
		}
	}
}
