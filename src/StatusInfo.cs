[System.Serializable]
public class StatusInfo {
	public StatusEffect effect;
	public float duration;
	public bool isExpired;

	// Needed by the inspector/serializer.
	public StatusInfo() { }

	/// <summary>
	/// StatusChecker stores a copy, so the attack's own list is never ticked down.
	/// </summary>
	public StatusInfo(StatusInfo other) {
		effect = other.effect;
		duration = other.duration;
		isExpired = other.isExpired;
	}

	public void Tick(float time) {
		duration -= time;
		if (duration <= 0) {
			isExpired = true;
		}
	}
}
