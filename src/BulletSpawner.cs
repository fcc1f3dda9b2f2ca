/*
 * Moves an aiming target to the mouse's world position while canShoot is set, and on left click
 * fires a bullet that tweens from the spawn point to that target. The bullet and its splash both
 * show the child picked by SplashManager's goodSplashIndex, so the fired splash matches the
 * current answer. Flight time comes from a TimeCalculator built once in Start, so later changes to
 * speed do not affect it.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public class BulletSpawner : MonoBehaviour
{
    public Transform target;
    public ObjectSequence splashEffect;
    public ObjectSequence bulletPrefab;
    public Transform spawnPosition;
    private TimeCalculator tCalc;
    public SplashManager main;

    public bool canShoot;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        tCalc = new TimeCalculator(speed, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (canShoot)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // ScreenToWorldPoint keeps the camera's z, so it is zeroed to put the target on the 2D
            // plane.
            pos.z = 0;
            target.transform.position = pos;
            if (Input.GetMouseButtonDown(0))
            {
                Fire(pos);
            }
        }
    }

    void Fire(Vector3 pos)
    {
        ObjectSequence bullet = Instantiate(bulletPrefab, spawnPosition.position, Quaternion.identity);
        bullet.setCurrentChildIndex(main.goodSplashIndex);
        float duration = tCalc.calcTime(spawnPosition.position, target.position);

        // Shots aimed below y = 0 grow to 0.8 scale and others to 0.5; for example, a click at y =
        // -2 ends at 0.8 when the flight ends.
        var scale = pos.y < 0 ? .8f : .5f;
        bullet.transform.DOScale(scale, duration);
        bullet.transform.DOMove(target.position, duration).OnComplete(
            () =>
            {
                // Only targets at or below y = 4.5 leave a splash. The splash copies the bullet's
                // scale at that moment and is removed after 0.15 seconds.
                if (pos.y <= 4.5f)
                {
                    ObjectSequence splashHit = Instantiate(splashEffect, bullet.transform.position,
                        Quaternion.identity);
                    splashHit.setCurrentChildIndex(main.goodSplashIndex);
                    splashHit.transform.localScale = bullet.transform.localScale;
                    Destroy(splashHit.gameObject, .15f);
                }

                Destroy(bullet.gameObject);
            });

    }
}
