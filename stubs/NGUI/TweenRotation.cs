// Store-asset stand-in, not the real tween library: turns an object's local rotation to a target
// over a duration, each Euler angle moving evenly by the shorter way.
using UnityEngine;

public class TweenRotation : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;

    /// <summary>Adds or reuses the tween on the object and starts it towards rotation.</summary>
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rotation)
    {
        TweenRotation tween = go.GetComponent<TweenRotation>() ?? go.AddComponent<TweenRotation>();
        tween.from = go.transform.localRotation.eulerAngles;
        tween.to = rotation.eulerAngles;
        tween.duration = duration;
        tween.elapsed = 0f;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0f || elapsed >= duration ? 1f : elapsed / duration;
        transform.localRotation = Quaternion.Euler(new Vector3(Lerp(from.x, to.x, t), Lerp(from.y, to.y, t), Lerp(from.z, to.z, t)));
    }

    static float Lerp(float a, float b, float t)
    {
        return a + Quaternion.ShortTurn(b - a) * t;
    }
}
