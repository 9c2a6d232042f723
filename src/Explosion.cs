/*
 * Shrinks a pooled explosion from full size to nothing over duration seconds along animationCurve,
 * then recycles it; each enable restarts it at scale one.
 */
using System.Collections;
using UnityEngine;

public class Explosion: MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float duration;

    void OnEnable()
    {
        StartCoroutine(Shrink());
    }

    IEnumerator Shrink()
    {
        this.transform.localScale = Vector3.one;
        float elapsed = 0f;
        while (elapsed < duration)
        {
            // Scale is one minus the curve value at elapsed/duration, so a curve value of 0.25
            // gives a scale of 0.75.
            var scale = 1 - this.animationCurve.Evaluate(elapsed / duration);
            transform.localScale = new Vector3(scale, scale, scale);
            elapsed += Time.deltaTime;
            yield return null;
        }
        this.Recycle();
    }
}
