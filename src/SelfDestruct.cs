using UnityEngine;

/// <summary>
/// Overridable removal, used by Entity.Die and GarbageRemover instead of a plain Destroy.
/// </summary>
public class SelfDestruct : MonoBehaviour{
	public virtual void DestroyObject(){
		Destroy(gameObject);
	}
}
