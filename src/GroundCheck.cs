using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// True while a collider of the ground layers is within checkRadius of this object, the same test
/// Enemy makes for its groundPos.
/// </summary>
public class GroundCheck : AbilityCondition
{
    public float checkRadius = 0.2f;
    public List<string> groundLayers = new List<string> { "Environment", "Enemy", "Objects" };

    public override bool CheckCondition()
    {
        return Physics2D.OverlapCircle(transform.position, checkRadius, LayerMask.GetMask(groundLayers.ToArray())) != null;
    }
}
