/*
 * Drives a fired projectile: Start spawns the muzzle effect, applies one forward impulse and
 * records the launch point. On its first collision, it spawns an explosion and sends a Damage
 * message to the hit collider before destroying itself.
 */
using UnityEngine;

public class FlexiBulletController : MonoBehaviour
{
    public GameObject muzzleFire;
    public GameObject explosion;

    public float impulseForce = 10.0f;
    public float Damage;
    public GameObject[] detachOnDeath;

    public int owner;
    Vector3 s_pos;

    private void Start()
    {
        if (muzzleFire)
            Instantiate(muzzleFire, transform.position, transform.rotation);
        var rigid = GetComponent<Rigidbody>();
        rigid.AddForce(transform.forward * impulseForce, ForceMode.Impulse);
        s_pos = transform.position;

        FlexiDetectionRadar.show_signal(transform.position);
    }


    void OnCollisionEnter(Collision hit)
    {
        //explosion
        Instantiate(explosion, transform.position, transform.rotation);

        // On clients, hits on Box-tagged colliders destroy the bullet without sending damage.
        if (FlexiNetworkManager.is_client() && hit.collider.tag == "Box")
        {
            Destroy(gameObject);
            return;
        }

        //damage
        BulletMes damage_mes = BulletMes.create_mes(owner, 0, Damage, hit.contacts[0].point, -2, s_pos);
        hit.collider.SendMessage("Damage", damage_mes, SendMessageOptions.DontRequireReceiver);

        Destroy(gameObject);
    }

    public void set_damage_from_shooter(float p_damage)
    {
        Damage = p_damage;
    }
}
