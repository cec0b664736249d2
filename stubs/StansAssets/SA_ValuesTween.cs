// Stand-in for Stan's Assets' tween component (SA_ValuesTween, SA_EaseType): moves or scales its
// object from one value to another over the time, then raises OnComplete and removes itself.
using System;
using UnityEngine;

public enum SA_EaseType { linear }

public class SA_ValuesTween : MonoBehaviour
{
    Vector3 from;
    Vector3 to;
    float time;
    float elapsed;
    bool scale;
    bool running;

    public event Action OnComplete;

    public bool DestoryGameObjectOnComplete { get; set; } = true;

    public void VectorTo(Vector3 from, Vector3 to, float time, SA_EaseType easeType) { Begin(from, to, time, false); }

    public void ScaleTo(Vector3 from, Vector3 to, float time, SA_EaseType easeType) { Begin(from, to, time, true); }

    void Begin(Vector3 from, Vector3 to, float time, bool scale)
    {
        this.from = from;
        this.to = to;
        this.time = time;
        this.scale = scale;
        running = true;
    }

    private void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        float k = time <= 0f ? 1f : Math.Min(1f, elapsed / time);
        Vector3 v = Vector3.Lerp(from, to, k);
        if (scale) transform.localScale = v;
        else transform.position = v;
        if (k < 1f) return;
        running = false;
        if (OnComplete != null) OnComplete();
        if (DestoryGameObjectOnComplete) Destroy(gameObject);
        else Destroy(this);
    }
}
