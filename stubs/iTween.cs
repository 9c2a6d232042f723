// Stand-in for iTween: Hash and MoveAdd, which moves an object by x over time with the linear or
// easeInOutQuint ease, in scaled time, so a timeScale of 0 holds it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuint }

    float amount, time, elapsed;
    EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveAdd(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.amount = Convert.ToSingle(args["x"]);
        tween.time = Convert.ToSingle(args["time"]);
        tween.ease = (EaseType)args["easetype"];
    }

    float Eased(float t) => ease == EaseType.linear ? t : t < 0.5f ? 16 * t * t * t * t * t : 1 + 16 * (float)Math.Pow(t - 1, 5);

    // Moves by the change in the eased fraction, so tweens on one object add up.
    void Update()
    {
        float before = Eased(elapsed / time);
        elapsed = Math.Min(elapsed + Time.deltaTime, time);
        transform.position += new Vector3(amount * (Eased(elapsed / time) - before), 0, 0);
        if (elapsed >= time) Destroy(this);
    }
}
