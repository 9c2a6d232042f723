/*
 * Turns the turret toward the point where the mouse ray meets a horizontal plane through the
 * turret, and fires a pooled bullet on a left click.
 */
using UnityEngine;

public class Turret : MonoBehaviour
{
    public Bullet bulletPrefab;

    public Transform gun;

    void Start()
    {
        // Pools for the bullet and its explosion are created here, before any Spawn in Update.
        bulletPrefab.CreatePool();
        bulletPrefab.explosionPrefab.CreatePool();
    }

    void Update()
    {
        var groundPlane = new Plane(Vector3.up, this.transform.position);
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        float distance = 0;
        if (groundPlane.Raycast(ray,out distance) == true)
        {
            var lookPoint = ray.GetPoint(distance);
            var lookDirection = Vector3.Normalize(lookPoint - transform.position);
            var targetRotation = Quaternion.LookRotation(lookDirection);
            // Lerp moves 10 times deltaTime of the way per frame, about 0.17 at 60 fps;
            // Quaternion.Lerp clamps that factor at 1.
            this.transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 10 * Time.deltaTime);
            if (Input.GetMouseButtonDown(0)) 
            {
                bulletPrefab.Spawn(gun.position,gun.rotation);
            }
        }
    }
}
