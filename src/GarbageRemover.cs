using UnityEngine;

public class GarbageRemover : MonoBehaviour{
	/// <summary>
	/// Every entering collider is assumed to have an attached Rigidbody2D. The player ends the run,
	/// and anything else is removed.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.attachedRigidbody.gameObject.GetComponent<MainCharacter>() != null){
			// A dying hero ends the run through its own DelayedDeath; a fall marks it dead so the
			// run ends once.
			if (collision.attachedRigidbody.gameObject.GetComponent<MainCharacter>().isDead){
				return;
			}
			collision.attachedRigidbody.gameObject.GetComponent<MainCharacter>().isDead = true;
			collision.attachedRigidbody.gameObject.GetComponent<MainCharacter>().DelayedDeath();
		} else	if (collision.attachedRigidbody.gameObject.GetComponent<SelfDestruct>() != null){
			collision.attachedRigidbody.gameObject.GetComponent<SelfDestruct>().DestroyObject();
		}else{
			Destroy(collision.attachedRigidbody.gameObject);
		}


	}
}
