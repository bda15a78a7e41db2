using UnityEngine;

/// <summary>
/// Blast effect that grows to maxSize at growthSpeed per second, then removes itself.
/// </summary>
public class ShockWave : MonoBehaviour
{
    public float maxSize = 1.0f;
    public float growthSpeed = 5.0f;

    private void Update()
    {
        float size = Mathf.Min(transform.localScale.x + growthSpeed * Time.deltaTime, maxSize);
        transform.localScale = new Vector3(size, size, transform.localScale.z);

        if (size >= maxSize)
        {
            Destroy(gameObject);
        }
    }
}
