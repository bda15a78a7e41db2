/*
 * Base for the tests that decide when a condition-based ability recharges.
 */
using UnityEngine;

public abstract class AbilityCondition : MonoBehaviour
{
    public abstract bool CheckCondition();
}
