using UnityEngine;

/// <summary>
/// Timed enhancement of the T it sits on or under. A second buff of the same type on the same
/// target refreshes the first instead of stacking.
/// </summary>
public abstract class Buff<T> : MonoBehaviour where T : Component{
    public float duration;
    public T buffTarget;

    private float timer;
    private bool started;

    public abstract void Enhance();
    public abstract void UnEnhance();
    public abstract void Tick(float time);
    public abstract void Replicate(Buff<T> buff);

    private void Start() {
        buffTarget = GetComponentInParent<T>();
        if (buffTarget == null) {
            Debug.LogWarning("Buff not attached to " + typeof(T).Name + "!");
            Destroy(this);
            return;
        }

        foreach (Buff<T> other in buffTarget.GetComponentsInChildren<Buff<T>>()) {
            if (other != this && other.started && other.buffTarget == buffTarget && other.GetType() == GetType()) {
                // The running buff takes over this one's values and starts over.
                other.UnEnhance();
                other.Replicate(this);
                other.Enhance();
                other.timer = 0;
                Destroy(this);
                return;
            }
        }

        started = true;
        Enhance();
    }

    private void Update() {
        // A buff removed in Start may still get this frame's Update.
        if (!started) {
            return;
        }

        Tick(Time.deltaTime);
        timer += Time.deltaTime;
        if (timer >= duration) {
            started = false;
            UnEnhance();
            Destroy(this);
        }
    }
}
