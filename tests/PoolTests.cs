/*
 * Tests for prefab pooling: a turret scene where bullets and their explosions are spawned from
 * pools and recycled, direct Spawn and Recycle calls on a pooled prefab, Recycle on a prefab with
 * no pool, and a reused bullet spawned at a new point. Pool sizes are read through
 * ObjectPoolExtensions.Count, and live instances are found by their clone name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests : PlayerTest
{
    /// <summary>
    /// Counts only active clones, so a recycled but deactivated instance is not counted as live.
    /// </summary>
    static int Live(string prefab) => Engine.Objects.Count(go => go.name == prefab + "(Clone)" && go.activeSelf);

    [Fact]
    public void TurretFiresPooledBulletsThatExplode()
    {
        Start("Turret");
        var turret = Get<Turret>("turret");
        // Aims at the right of the screen; after one second the turret faces along +x.
        Do("mouse 960 320", "wait 1");
        Assert.True(turret.transform.forward.x > 0.99f);
        Do("tap");
        Assert.Equal(1, Live("bullet"));
        // After 0.55 s the bullet has exploded; the explosion sits at x 5 to 5.2 and is still
        // growing.
        Do("wait 0.55");
        var explosion = Obj("explosion(Clone)");
        Assert.InRange(explosion.transform.position.x, 5, 5.2f);
        Assert.InRange(explosion.transform.localScale.x, 0.5f, 1);
        Assert.Equal(0, Live("bullet"));
        Do("wait 0.5");
        Assert.Equal(0, Live("explosion"));
        // Each pool holds exactly one idle instance once both objects are recycled.
        Assert.Equal(1, ObjectPoolExtensions.Count(turret.bulletPrefab));
        Assert.Equal(1, ObjectPoolExtensions.Count(turret.bulletPrefab.explosionPrefab));
        Do("tap", "wait 1");
        // A second shot reuses the pooled instances, so no new clone of either prefab is created.
        Assert.Single(Engine.Objects, go => go.name == "bullet(Clone)");
        Assert.Single(Engine.Objects, go => go.name == "explosion(Clone)");
    }

    [Fact]
    public void PoolCalls()
    {
        Engine.Reset();
        var prefab = Engine.Prefab("box").AddComponent<Renderer>();
        prefab.CreatePool();
        var first = prefab.Spawn(new Vector3(1, 2, 3), Quaternion.LookRotation(Vector3.left));
        Assert.Equal("(1.00, 2.00, 3.00)", first.transform.position.ToString());
        Assert.True(first.transform.forward.x < -0.99f);
        Assert.Equal("(4.00, 0.00, 0.00)", prefab.Spawn(new Vector3(4, 0, 0)).transform.position.ToString());
        first.Recycle();
        Assert.False(first.gameObject.activeSelf);
        // Recycling returns the instance to the pool instead of destroying it.
        Assert.Equal(1, ObjectPoolExtensions.Count(prefab));
        var again = prefab.Spawn();
        Assert.Same(first, again);
        Assert.True(again.gameObject.activeSelf);
        // Spawn with no arguments resets the reused instance to the origin with no rotation.
        Assert.Equal(Vector3.zero.ToString(), again.transform.position.ToString());
        Assert.Equal(Quaternion.identity, again.transform.rotation);
        Assert.Equal(0, ObjectPoolExtensions.Count(prefab));
    }

    [Fact]
    public void ObjectsNoPoolSpawnedAreDestroyed()
    {
        Engine.Reset();
        var prefab = Engine.Prefab("box").AddComponent<Renderer>();
        var plain = prefab.Spawn();
        plain.Recycle();
        // Without a pool, Recycle destroys the object, which Unity's overloaded equality then
        // reports as null.
        Assert.True(plain == null);
        Assert.Equal(0, ObjectPoolExtensions.Count(prefab));
        Assert.Empty(Engine.Objects);
    }

    [Fact]
    public void ReusedBulletStartsItsFlightFromWhereItSpawns()
    {
        Start("Turret");
        var bullet = Get<Turret>("turret").bulletPrefab;
        bullet.Spawn(Vector3.zero, Quaternion.identity);
        Do("wait 1");
        var reused = bullet.Spawn(new Vector3(10, 0, 0), Quaternion.identity);
        // The 0.17 offset along z is measured from (10, 0, 0), so the reused bullet's flight
        // restarts at its new spawn point and not where its last flight ended.
        Assert.Equal("(10.00, 0.00, 0.17)", reused.transform.position.ToString());
    }
}
