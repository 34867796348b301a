/*
 * Decides whether an attack may damage a target from the owner and team ids, testing rules in a
 * fixed order where the first match wins. Damage is refused only when rule mode is not 2, the
 * owners differ, the attack team is not -1 or -2, friendly fire is off, and the teams match.
 */
using UnityEngine;

public class FlexiDamageHandler : System.Object {

    /// <summary>
    /// Unpacks the attacker owner and team from the bullet message.
    /// </summary>
    public static bool is_damage_available(BulletMes b_mes,int p_owner,int p_team_id){

        return is_damage_available(b_mes.owner,b_mes.team_id,p_owner,p_team_id);

    }

    public static bool is_damage_available(int p_attack_owner,int p_attack_team_id,int p_owner,int p_team_id){

        // deathmatch
        if(FlexiGameMode.current_rule_game_mode == 2){

            return true;

        }

        if(p_attack_owner == p_owner){

            return true;

        }

        // Attack team ids -1 and -2 always allow damage.
        if(p_attack_team_id == -1 || p_attack_team_id == -2){

            return true;

        }

        if(FmStatSharp.is_ff){
            
            return true;
            
        }

        // For example, attacker team 1 hitting a target on team 1 with another owner returns
        // false.
        if(p_attack_team_id == p_team_id){

            return false;

        }

        return true;

    }

}
