// Stand-in for the Virtual Controls Suite's directional pad (VCDPadBase): a component named by its
// pad name, whose Up, Down, Left and Right the host presses.
using System.Collections.Generic;
using UnityEngine;

public class VCDPadBase : MonoBehaviour
{
    static readonly List<VCDPadBase> instances = new List<VCDPadBase>();

    public string vcName = "dpad";
    public bool Up;
    public bool Down;
    public bool Left;
    public bool Right;

    private void OnEnable() { instances.Add(this); }

    private void OnDisable() { instances.Remove(this); }

    /// <summary>The enabled pad of that name, or null when the scene has none.</summary>
    public static VCDPadBase GetInstance(string vcName)
    {
        return instances.Find(p => p && p.vcName == vcName);
    }
}
