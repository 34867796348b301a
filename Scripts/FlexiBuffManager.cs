/*
 * Routes buff ids to EntryBuff objects through a static instance set in Awake; the id constants
 * index buff_objs, and an empty slot makes add or remove do nothing.
 */
using UnityEngine;

public class FlexiBuffManager : MonoBehaviour
{
    public static FlexiBuffManager SP;
    public EntryBuff[] buff_objs;

    public const int BUFF_BLOCK_CHANGE_RESTRICTED = 0;
    public const int BUFF_BURNED = 1;
    public const int BUFF_POISONED = 2;

    void Awake()
    {
        SP = this;
    }

    void Start()
    {
        
    }

    public void add_buff(int p_buff_id)
    {
        if (buff_objs[p_buff_id])
        {
            buff_objs[p_buff_id].activate_buff();
        }
    }

    public void remove_buff(int p_buff_id)
    {
        if (buff_objs[p_buff_id])
        {
            buff_objs[p_buff_id].deactivate_buff();
        }
    }

}
