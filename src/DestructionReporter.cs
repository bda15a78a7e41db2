/*
 * When the sibling Entity dies, passes its maxHp and the isKill flag to
 * RunnerGameManager.ReportDamage.
 */
using UnityEngine;

public class DestructionReporter : MonoBehaviour{
	private Entity target;
	public bool isKill;
	void Start() {
		target = GetComponent<Entity>();
		target.OnDeath += ReportDeath;
	}

	public void ReportDeath(){
		RunnerGameManager.instance.ReportDamage(target.maxHp, isKill);
	}
}
