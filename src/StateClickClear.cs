using UnityEngine;

public class StateClickClear : MonoBehaviour
{
    /// <summary>
    /// Windows instance draw map
    /// </summary>
    [SerializeField]
    private DrawMap drawMap;

    public void ClickClear()
    {
        for (int i = 0; i < drawMap.ObjectNone.Count; i++)
        {
            // Sprite id 12 is the empty tile in the sprite collection.
            drawMap.ObjectNone[i].transform.GetComponent<tk2dSprite>().spriteId = 12;//12 là none texture
            // Object index i is taken to be the same row-major cell as data[i / 26, i % 26].
            drawMap.data[i / 26, i % 26] = 0;
        }
    }
}
