/*
 * Networked explosive object that blows up when its hit points run out. Damage applies where the
 * game is not a client (host or local); a client relays the hit to the host with this object's
 * netId. At 0 hp or below, exp_effect runs once: it plays the effect, calls RpcExpEffect on a
 * server, deals area damage via calc_exp_effect unless tagged other_shot, and destroys the object.
 * Falling to y −5 or below destroys it with no explosion. On non-clients, OnDestroy tells base_obj
 * this child is gone.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FlexiExplosive : NetworkBehaviour {
    [SyncVar]
    private float hp = 7f;

    public GameObject exp_prefab;

    private float Radius = 8f;

    private float Force = 1000f;

    private float UpForce = 500f;

    private float exp_Damage = 200f;

    private float CameraShake = 1f;

    private string DamageMethodName = "Damage";

    private bool is_destroyed;

    // 子供用
    public GameObject base_obj;

    //------------------------------
    //
    // Start
    //
    //------------------------------
    private void Start () {
        // Replaces the field initializer, so the object starts with 20 hit points.
        hp = 20f;
        is_destroyed = false;
    }

    //------------------------------
    //
    // Update
    //
    //------------------------------
    private void Update () {
        if (this.transform.position.y <= -5f) {
            // Leaves through destroy_item directly, so no effect or area damage happens.
            destroy_item ();
        }
    }

    //------------------------------
    //
    // destroy_item
    //
    //------------------------------
    private void destroy_item () {
        // Local games have no network server, so plain Destroy is used; otherwise
        // NetworkServer.Destroy removes the object across the network.
        if (FlexiNetworkManager.is_local_game ()) {
            GameObject.Destroy (this.gameObject);
        } else {
            NetworkServer.Destroy (this.gameObject);
        }
    }

    //------------------------------
    //
    // OnDestroy
    //
    //------------------------------
    private void OnDestroy () {
        if (! FlexiNetworkManager.is_client ()) {
            // 自分が消えた事を親に伝える
            // 親オブジェのスクリプト
            if (base_obj != null) {
                base_obj.SendMessage ("child_destroyed", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    //------------------------------
    //
    // 被弾
    //
    //------------------------------
    public void Damage (BulletMes b_mes) {
        if (! FlexiNetworkManager.is_client ()) {
            exec_Damage (b_mes.get_damage (), b_mes.owner, b_mes.team_id);
        } else {
            // ホストへ中継
            vp_FPSPlayer.SP.self_mesh_comp.RelayEnemyDamage (this.netId, b_mes, false);
        }
    }

    //------------------------------
    //
    // 被弾
    //
    //------------------------------
    private void exec_Damage (float p_damage, int p_np, int p_team_id) {
        // ダメージ実行
        hp = hp - p_damage;

        // やられた後
        if (hp <= 0f) {
            // hp keeps dropping after death, so every further hit calls exp_effect again; the
            // is_destroyed guard stops the repeats.
            exp_effect (p_np, p_team_id);
        }
    }
        
    //------------------------------
    //
    // 爆発！
    //
    //------------------------------
    private void exp_effect (int p_np, int p_team_id) {
        // すでに破壊されていないよね？
        if (is_destroyed) {
            return;
        }

        // Set before calc_exp_effect: if this object's own collider is in the blast and receives a
        // Damage message, the nested exp_effect returns at the guard instead of exploding again.
        is_destroyed = true;

        // エフェクトとか鳴らす
        FlexiExplosion.play_exp_effect (this.transform.position);

        // Server側ならクライアントにも状態応答（演出みたいなもん）
        if (FlexiNetworkManager.is_server ()) {
            RpcExpEffect();
        }

        // ダメージ範囲
        if (this.gameObject.tag != "other_shot") {
            FlexiExplosion.calc_exp_effect (46 /* exp barrel */, exp_Damage, this.transform.position, Radius, p_np, p_team_id);
        }

        // オブジェ消す
        destroy_item ();
    }

    //----------------------
    //
    // 爆発effect共有
    //
    //----------------------
    [ClientRpc]
    private void RpcExpEffect () {
        if (HandOff(nameof(RpcExpEffect))) return;
        // ホストは飛ばす
        if (! isServer) {
            // The host already played the effect in exp_effect, so only pure clients play it here.
            FlexiExplosion.play_exp_effect (this.transform.position);
        }
    }
}
