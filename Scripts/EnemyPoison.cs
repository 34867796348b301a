/*
 * A trigger volume that poisons the player it touches, or expires after timeOut seconds. When the
 * object named "FPSPlayer" on layer 8 enters, it adds buff 2, attaches the burning prefab,
 * notifies the target in network games, and removes itself.
 */
using UnityEngine;

public class EnemyPoison : MonoBehaviour
{
    public float timeOut = 5.0f;

    public float damage = 2.0f;               // damage

    private float passed_time;

    public GameObject prefab_fire_burning;
    
    // Use this for initialization
    void Start()
    {
        passed_time = 0;
    }

    // Update is called once per frame
    void Update()
    {
        passed_time += Time.deltaTime;

        if (passed_time > timeOut)
        {
            destroy_enemy_fire();
        }
    }
    
    void OnTriggerEnter(Collider collision)
    {
        bool burning_on = false;

        if (collision.gameObject.layer == 8 && collision.gameObject.name == "FPSPlayer")      // player
        {
            FlexiBuffManager.SP.add_buff(2);
            burning_on = true;
        }

        // With no prefab assigned, the buff is still added but the volume is not destroyed, so
        // entering again adds the buff again until timeOut.
        if (burning_on && prefab_fire_burning != null)
        {
            GameObject fire_obj = GameObject.Instantiate(prefab_fire_burning, collision.gameObject.transform.position, Quaternion.identity);
            fire_obj.transform.parent = collision.gameObject.transform;
            // Set after parenting, so the offset is relative to the player.
            fire_obj.transform.localPosition = new Vector3(0f, 1.2f, 0.2f);
            FireBurning fb_comp = fire_obj.GetComponent<FireBurning>();
            fb_comp.set_info(0xff, -2, -1);

            // NETWORK , burning_on = true
            if (!FlexiNetworkManager.is_local_game())
            {
                collision.gameObject.SendMessage("just_poison", SendMessageOptions.DontRequireReceiver);
            }

            destroy_enemy_fire();
        }
    }

    void destroy_enemy_fire()
    {
        Destroy(this.gameObject);
    }
}
