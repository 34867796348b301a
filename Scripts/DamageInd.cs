/*
 * Shows a floating damage number that follows a world position on the HUD, drifts upward and fades
 * out, then destroys itself. spawn_damage_ind creates the prefab under a shared parent and calls
 * set_damage_info at once, so the target and text are set before Start runs. Start then gets both
 * cameras and jitters the target. Each LateUpdate projects the target through the main camera onto
 * the HUD camera, then advances the fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageInd : MonoBehaviour
{
    public float alpha;
    public Camera MainCamera;
    public Camera HudCamera;
    
    public Text damage_text;
    public Color color = new Color(0.8f, 0.8f, 0.0f, 1.0f);
    
    public float scroll = 0.05f;
    public float duration = 1.5f;
    
    public Vector3 target_pos = new Vector3(10.0f, 10.0f, 10.0f);

    void Start()
    {
        MainCamera = TargetService.Instance.main_camera;
        HudCamera = TargetService.Instance.hud_camera;

        alpha = 1.0f;
        
        // disp random pos
        float r0 = UnityEngine.Random.Range(-0.5f, 0.5f);
        float r1 = UnityEngine.Random.Range(-0.5f, 0.5f);
        // This runs after set_damage_info, so the jitter moves the hit position that was passed
        // in; r0 is used for both x and z, so those two shift by the same amount, at most half a
        // unit.
        target_pos += new Vector3(r0, r1, r0);
    }

    void LateUpdate()
    {
        manage_pos();

        if(alpha > 0)
        {
            damage_text.transform.localPosition += new Vector3(0, scroll * Time.deltaTime, 0);
            // Alpha falls linearly: with duration 1.5, about 1.5 seconds of frames take it from 1
            // to 0, and the next LateUpdate destroys the object.
            alpha -= Time.deltaTime / duration;
            damage_text.color = new Color(damage_text.color.r, damage_text.color.g, damage_text.color.b, alpha);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void manage_pos()
    {
        Vector3 tmp_pos = MainCamera.WorldToViewportPoint(target_pos);

        tmp_pos.x = Mathf.Clamp01(tmp_pos.x);
        tmp_pos.y = Mathf.Clamp01(tmp_pos.y);
        // Clamping pins an off-screen target to the viewport edge. Behind the camera (z < 0) the
        // smaller coordinate is set to 5000; for example x 0.3 and y 0.7 set x to 5000, far
        // outside the 0 to 1 viewport.
        if (tmp_pos.z < 0)
        {
            float x = tmp_pos.x;
            float y = tmp_pos.y;
            if (x < y) tmp_pos.x = 5000.0f;
            else tmp_pos.y = 5000.0f;
        }

        tmp_pos = HudCamera.ViewportToWorldPoint(tmp_pos);
        transform.localPosition = tmp_pos;
    }

    public void set_damage_info(Vector3 p_pos, string p_text, bool p_head)
    {
        target_pos = p_pos;
        damage_text.text = p_text;

        if (!p_head)
        {
            damage_text.color = Color.white;
        }
    }

    // Interface for Addressing
    public static void spawn_damage_ind(Vector3 p_pos, int p_damage, bool p_head)
    {
        GameObject obj_damage = GameObject.Instantiate(TargetService.Instance.prefab_damage_ind, Vector3.zero, Quaternion.identity);
        obj_damage.transform.SetParent(TargetService.Instance.damage_ind_parent.transform);
        
        DamageInd obj_comp = obj_damage.GetComponent<DamageInd>();
        obj_comp.set_damage_info(p_pos, p_damage.ToString(), p_head);
    } 
}
