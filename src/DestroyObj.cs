using UnityEngine;

public class DestroyObj
{
    /// <summary>
    /// Destroys every child; as with any Destroy, they go at the end of the frame.
    /// </summary>
    public static void ClearChildren(Transform parent)
    {
        foreach (Transform child in parent)
        {
            Object.Destroy(child.gameObject);
        }
    }
}
