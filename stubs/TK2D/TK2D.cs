// Stand-in for the 2D Toolkit plugin (tk2d): sprites, sprite animators and text meshes keep the
// names, ids and text the scripts give them; nothing is drawn.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    [SerializeField]
    private string clip = string.Empty;
    [SerializeField]
    private bool paused;

    public string CurrentClipName { get { return clip; } }
    public bool Paused { get { return paused; } }

    public void Play(string name)
    {
        clip = name;
        paused = false;
    }

    public void Pause() { paused = true; }

    public void Resume() { paused = false; }
}

public class tk2dSprite : MonoBehaviour
{
    [SerializeField]
    private int m_SpriteId;
    [SerializeField]
    private string m_SpriteName = string.Empty;

    public int spriteId { get { return m_SpriteId; } set { m_SpriteId = value; } }
    public string SpriteName { get { return m_SpriteName; } }

    public void SetSprite(string name) { m_SpriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField]
    private string m_Text = string.Empty;

    public string text { get { return m_Text; } set { m_Text = value; } }
}

public class tk2dUIManager : MonoBehaviour { }

public class tk2dCameraAnchor : MonoBehaviour { }
