/*
 * Flies a pooled bullet straight ahead until it has covered shootDistance, then spawns its
 * explosion there and recycles itself; each enable restarts the flight and each disable stops it.
 */
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Explosion explosionPrefab;

    public float shootDistance;
    public float shootSpeed;

    void OnEnable()
    {
        StartCoroutine(Shoot());
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator Shoot()
    {
        var travelledDistance = 0f;
        // With shootSpeed 20 and shootDistance 10 at 60 fps, each frame adds about 0.33, so the
        // loop ends after roughly 30 frames.
        while(travelledDistance < shootDistance)
        {
            travelledDistance += this.shootSpeed * Time.deltaTime;
            this.transform.position += this.transform.forward * shootSpeed * Time.deltaTime;
            yield return null;
        }
        explosionPrefab.Spawn(transform.position);
        this.Recycle();
    }
}
