/*
 * Each frame it measures the distance to the player. Beyond distanceRadius it flies toward a point
 * height above the player, tilted by angle, and gets louder as it closes in. Inside that radius it
 * hovers. Inside distanceStartShoot it runs SetShoot, which flashes, plays a sound and asks
 * PlayerScript to apply the hit. It all stops once the player is dead.
 */
using UnityEngine;
using System.Collections;

public class HelicopterScript : MonoBehaviour
{
    public Transform destinationPlayer;
    AudioSource flyAudio;
    AudioSource shootAudio;

    public float speed = 10f;
    public float height = 10.0f;
    public float angle = 15.0f;
    public float distanceRadius = 25.0f;

    public bool canFly = true;

    NavMeshAgent nav;

    bool isShooting = false;
    public float distanceStartShoot = 30f;
    bool isReadyFight = false;
    public GameObject bullet;
    public GameObject bulletPosition;
    public PlayerScript pS;
    public GameObject shootFire;

    private float time = 0;
    float distance;
    void Start()
    {
        // The order of the AudioSource components matters: the first is used for shooting and the
        // second for rotor sound.
        shootAudio = GetComponents<AudioSource>()[0];
        flyAudio = GetComponents<AudioSource>()[1];
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerScript._IsDead)
        {
            return;
        }

        if (time + 0.2f < Time.time)
        {
            distance = Vector3.Distance(transform.position, destinationPlayer.position);

            // While in range it stops approaching and only keeps a 5° pitch, with full rotor
            // volume.
            if (distance < distanceRadius)
            {
                canFly = false;

                transform.rotation = Quaternion.Euler(5.0f, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                flyAudio.volume = 1;
            }
            else
            {
                canFly = true;

                float step = speed * Time.deltaTime; //расчет в кадрах и секундах

                transform.position = Vector3.MoveTowards(transform.position, destinationPlayer.position + new Vector3(0, height, 0), step); //Движение к цели
                transform.LookAt(destinationPlayer); //Поворот в сторону цели
                transform.rotation = Quaternion.Euler(angle, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);

                // Volume falls linearly with distance, e.g. 150 units gives 0.5.
                flyAudio.volume = (1 - (distance / 300)); //громкость растет по мере приближения к цели
            }


            // With the defaults (30 > 25) it also fires during the last 5 units of approach, not
            // only while hovering.
            if (distance < distanceStartShoot) //начинаем отстрел
            {
                // A coroutine is started on each pass, but the isShooting gate in SetShoot makes
                // the extra ones end at once.
                StartCoroutine(SetShoot());
            }
        }
    }

    public void StartFly()
    {
    }

    /// <summary>
    /// One shot cycle: a 0.2 s muzzle flash, then a 1.8 s wait, so at most one shot every 2 s.
    /// </summary>
    public IEnumerator SetShoot()
    {
        if (!isShooting)
        {
            isShooting = true;
            shootFire.SetActive(true);

            StartCoroutine(pS.TakeBulletFromHelicopter(transform));
            shootAudio.Play();

            yield return new WaitForSeconds(0.2f);

            shootFire.SetActive(false);

            yield return new WaitForSeconds(1.8f);

            isShooting = false;
        }
    }
}
