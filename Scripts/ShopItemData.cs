/// <summary>
/// Maps a text key to a newly built ShopItem by testing the key against a fixed chain of literal
/// names, one `if` per entry, and returns null when nothing matches. The class has no fields and
/// its single lookup is static, so there is no shared state and no call order to respect. Every
/// call constructs a new ShopItem and a new int array, so a caller that changes the result cannot
/// alter what later calls return. The keys fall into three groups: twenty head keys, seven cloak
/// keys and thirty other keys, each group set apart by the ninth constructor argument. All entry
/// data lives in the positional arguments passed straight to ShopItem's constructor.
/// </summary>
public class ShopItemData
{
    /// <summary>
    /// Nothing in the class reads instance state, so an instance offers nothing beyond what the
    /// static lookup already gives.
    /// </summary>
    public ShopItemData()
    {
    }

    /// <summary>
    /// Compares item_name with the string `==` operator, which is ordinal and case-sensitive, so
    /// "Head1" or " head1" falls through to null. A null or empty argument matches no literal and
    /// also yields null rather than throwing. Tests run top to bottom and return at the first hit.
    /// Because every key is unique, the order only affects how many comparisons a key costs. A key
    /// added a second time would leave the later copy unreachable. The first constructor argument
    /// is item_name itself, so the returned item carries exactly the key that was looked up.
    /// </summary>
    public static ShopItem GetShopItem(string item_name)
	{
        // Head entries share one layout: the ninth argument is 1, the seventh and eighth are equal
        // to each other, the value right after the int array is 1 or 2, and the tail ends with 1,
        // 3, -1, -1. Across the twenty heads the paired seventh and eighth values are all
        // different. An entry copied without changing both would therefore duplicate another
        // head's pair.
        if (item_name == "head1")
        {
            // Heads appear in non-decreasing order of the fourth argument, from 0 here up to 15000
            // for head11. This ordering keeps the list readable but has no effect on which entry a
            // key returns.
            return new ShopItem(item_name, "GREEN", "armor_green", 0, 1f, 1f, 0, 0, 1, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        // head4 and head1 are the only heads whose fourth argument is 0. They differ in the value
        // after the int array: 2 here and 1 for head1.
        if (item_name == "head4")
        {
            return new ShopItem(item_name, "NORMAL Z", "armor_normal_z", 0, 1f, 1f, 3, 3, 1, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head2")
        {
            // The third argument is reused across entries: armor_gunner appears here and in head8,
            // and armor_sam in five heads. That text cannot identify an entry; only item_name is
            // unique.
            return new ShopItem(item_name, "BLUE", "armor_gunner", 2000, 1f, 1f, 1, 1, 1, 0, 2, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head8")
        {
            return new ShopItem(item_name, "NORMAL Z 2", "armor_gunner", 4000, 1f, 1f, 8, 8, 1, 0, 2, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head9")
        {
            // The eleventh argument across heads runs from 0 to 8, except for head14, and it rises
            // with the fourth argument in the same ordering.
            return new ShopItem(item_name, "NORMAL Z 3", "armor_sam", 4000, 1f, 1f, 9, 9, 1, 0, 2, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head5")
        {
            return new ShopItem(item_name, "FIRE Z", "armor_fire_z", 5000, 1f, 1f, 4, 4, 1, 0, 3, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head3")
        {
            return new ShopItem(item_name, "DARK", "armor_sam", 6000, 1f, 1f, 2, 2, 1, 0, 5, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head6")
        {
            return new ShopItem(item_name, "RED Z", "armor_tnt_z", 6000, 1f, 1f, 5, 5, 1, 0, 3, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head15")
        {
            return new ShopItem(item_name, "SPEC", "armor_sam", 6000, 1f, 1f, 18, 18, 1, 0, 5, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head16")
        {
            return new ShopItem(item_name, "ARCTIC", "armor_sam", 6000, 1f, 1f, 17, 17, 1, 0, 5, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head17")
        {
            return new ShopItem(item_name, "GHILLIE", "armor_sam", 6000, 1f, 1f, 19, 19, 1, 0, 5, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head7")
        {
            return new ShopItem(item_name, "GREEN Z", "armor_green_z", 7000, 1f, 1f, 6, 6, 1, 0, 4, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head12")
        {
            return new ShopItem(item_name, "WHITE Z", "armor_tnt_z", 7000, 1f, 1f, 12, 12, 1, 0, 4, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head13")
        {
            return new ShopItem(item_name, "ZWAT", "armor_green_z", 7000, 1f, 1f, 13, 13, 1, 0, 4, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head14")
        {
            // This is the only head that passes a string ("rank_5") in the slot where the other
            // heads pass null. Its eleventh argument is 50, against 0 to 8 for every other head.
            return new ShopItem(item_name, "ROBOT", "armor_green_z", 7000, 1f, 1f, 14, 14, 1, 0, 50, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, "rank_5", new int[]
            {
                -1
            }, 1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head10")
        {
            return new ShopItem(item_name, "FEAR Z", "armor_normal_z", 10000, 1f, 1f, 10, 10, 1, 0, 6, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head18")
        {
            return new ShopItem(item_name, "STORM", "armor_normal_z", 10000, 1f, 1f, 15, 15, 1, 0, 6, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head19")
        {
            // head19 has the largest paired seventh and eighth values (20) among the heads. A new
            // head needs a pair not already used by another head to keep the pairs distinct.
            return new ShopItem(item_name, "MEGA Z", "armor_normal_z", 10000, 1f, 1f, 20, 20, 1, 0, 6, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head20")
        {
            return new ShopItem(item_name, "ANCIENT", "armor_normal_z", 10000, 1f, 1f, 16, 16, 1, 0, 6, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "head11")
        {
            return new ShopItem(item_name, "BIG KNIFE Z", "armor_fire_z", 15000, 1f, 1f, 11, 11, 1, 0, 8, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, 2, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        // Cloak entries switch the ninth argument to 2 and put -1 right after the int array.
        // cloakNo is the only entry whose seventh and eighth arguments are -1. The other six
        // cloaks use 0 through 5 in key order.
        if (item_name == "cloakNo")
        {
            return new ShopItem(item_name, "NO CLOAK", "cl_no", 0, 1f, 1f, -1, -1, 2, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, -1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "cloak1")
        {
            return new ShopItem(item_name, "GREEN CLOAK", "cl_1", 3000, 1f, 1f, 0, 0, 2, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, -1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "cloak2")
        {
            return new ShopItem(item_name, "BLUE CLOAK", "cl_2", 6000, 1f, 1f, 1, 1, 2, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, -1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "cloak3")
        {
            // Only four entries in the whole chain fill the slot that holds null for the others:
            // cloak3 ("rank_10"), cloak4 ("pvpk_6"), head14 and awp. The text is passed through
            // exactly as written.
            return new ShopItem(item_name, "RED CLOAK", "cl_3", 3000, 1f, 1f, 2, 2, 2, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, "rank_10", new int[]
            {
                -1
            }, -1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "cloak4")
        {
            return new ShopItem(item_name, "BLACK CLOAK", "cl_4", 3000, 1f, 1f, 3, 3, 2, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, "pvpk_6", new int[]
            {
                -1
            }, -1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "cloak5")
        {
            return new ShopItem(item_name, "DEAD LEAF CLOAK", "cl_5", 9000, 1f, 1f, 4, 4, 2, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, -1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        if (item_name == "cloak6")
        {
            return new ShopItem(item_name, "PURPLE CLOAK", "cl_6", 12000, 1f, 1f, 5, 5, 2, 0, 0, "Midium", 1, 3, 1, 0, 0, 500, 999999, 999999, string.Empty, 0, -1, -1, 0, 0, -1, -1, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 3f, 2f, null, new int[]
            {
                -1
            }, -1, 0, 1000f, 100f, 1.5f, 1f, 1f, 1, 3, -1, -1);
        }
        // From here on, every entry has a ninth argument of 100 or above, each value different
        // from every other entry's, and -1 after the int array. The twelfth argument is one of
        // "Midium", "Fast" or "Slow" across the whole chain. It is passed as literal text, so the
        // constructor receives the spelling exactly as written.
        if (item_name == "shotgun")
        {
            return new ShopItem(item_name, "SHOTGUN", "shotgun", 0, 1f, 1f, 1, 1, 101, 0, 6, "Midium", 7, 4, 1, 1, 1, 500, 1200, 600, string.Empty, 8, 2, 1, 0, 1, 1, 2, 1, 1, 1.5f, -0.4043274, 0.0, 0.1477661, 1.5f, 3.5f, 10f, 20f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 30, 120f, 14f, 1.5f, 1f, 1f, 7, 3, -1, 6);
        }
        // mp5 is the first of seven entries (with m16, ak47, famas, arwill, uzi and g36) whose
        // tenth argument is 1. These are also the only entries whose int array holds more than a
        // single -1. The chain pairs the two in every case, so a new entry of this kind should set
        // both together.
        if (item_name == "mp5")
        {
            return new ShopItem(item_name, "SMG P5", "mp5", 0, 1f, 1f, 1, 1, 102, 1, 6, "Fast", 30, 4, 1, 3, 1, 1500, 1500, 700, string.Empty, 9, 3, 0, 0, 1, 2, 0, 1, 1, 1.5f, -0.4528274, 0.2398148, 0.0, 1.5f, 1.3f, 10f, 35f, 0.5f, 4f, 2f, null, new int[]
            {
                -1,
                0,
                1,
                2
            }, -1, 15, 600f, 50f, 1.2f, 0.5f, 1f, 30, 3, 0, 6);
        }
        if (item_name == "knife")
        {
            return new ShopItem(item_name, "Knife", "knife", 0, 1f, 1f, 1, 1, 103, 0, 5, "Midium", 1, 1, 1, 0, 0, 2000, 999999, 999999, string.Empty, 12, 4, 4, 0, 0, -1, 3, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 0f, 10f, 1f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 40, 150f, 2f, 1.5f, 1f, 1f, 1, 3, -1, 6);
        }
        // In most of these entries the thirteenth argument equals the value four places from the
        // end: here 1 and 1, and in mp5 30 and 30. arwill (30 and 35), uzi (30 and 45) and g36 (28
        // and 30) break the pattern, so the two values are edited independently.
        if (item_name == "rpg")
        {
            return new ShopItem(item_name, "RPG", "rpg", 0, 1f, 1f, 1, 1, 105, 0, 300, "Slow", 1, 4, 30, 0, 1, 1000, 999999, 2000, string.Empty, 11, 6, 5, 0, 0, 1, 4, 1, 0, 1.5f, 0.0, 0.0, 0.0, 1.5f, 0f, 10f, 5f, 0f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 150, 120f, 100f, 1.5f, 1f, 1f, 1, 1, -1, 0);
        }
        if (item_name == "grenade")
        {
            return new ShopItem(item_name, "GRENADE", "grenade", 0, 1f, 1f, 1, 1, 106, 0, 150, "Slow", 1, 4, 10, 0, 1, 800, 999999, 1000, string.Empty, 6, 7, 6, 0, 0, -1, -1, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 5f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 150, 60f, 100f, 0.7f, 1f, 1f, 1, 3, -1, 6);
        }
        if (item_name == "handgun")
        {
            return new ShopItem(item_name, "HG 9", "deagle", 0, 1f, 1f, 1, 1, 157, 0, 10, "Midium", 10, 4, 1, 2, 1, 800, 800, 500, string.Empty, 4, 29, 2, 0, 1, 0, 19, 1, 1, 1.5f, -0.3122863, 0.2100754, 0.0, 1.5f, 0.5f, 10f, 30f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 30, 150f, 60f, 1.2f, 1f, 1f, 10, 3, 2, 6);
        }
        // titanmsg, titangl, titanfire, vclmg and vclrocket all pass 10 as the fourth argument and
        // 999999 in the eighteenth through twentieth positions. Like many entries below, they
        // reuse "deagle" as the third argument.
        if (item_name == "titanmsg")
        {
            return new ShopItem(item_name, "ARMOR MSG", "deagle", 10, 1f, 1f, 1, 1, 112, 0, 17, "Fast", 100, 3, 1, 3, 1, 999999, 999999, 999999, string.Empty, 0, 12, 11, 0, 1, 2, 12, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 17, 600f, 100f, 3.5f, 1f, 0.65f, 100, 3, -1, 6);
        }
        if (item_name == "titangl")
        {
            return new ShopItem(item_name, "ARMOR GL", "deagle", 10, 1f, 1f, 1, 1, 113, 0, 60, "Slow", 6, 3, 1, 3, 1, 999999, 999999, 999999, string.Empty, 0, 13, 12, 0, 0, 1, 14, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 20f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 60, 200f, 100f, 2f, 1f, 1f, 6, 3, -1, 2);
        }
        if (item_name == "titanfire")
        {
            return new ShopItem(item_name, "ARMOR FIRE", "deagle", 10, 1f, 1f, 1, 1, 114, 0, 17, "Midium", 50, 3, 1, 3, 1, 999999, 999999, 999999, string.Empty, 0, 14, 13, 0, 0, 1, 14, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 17, 300f, 100f, 2f, 1f, 1f, 50, 3, -1, 5);
        }
        if (item_name == "vclmg")
        {
            return new ShopItem(item_name, "MG", "deagle", 10, 1f, 1f, 1, 1, 155, 0, 17, "Fast", 100, 3, 1, 3, 1, 999999, 999999, 999999, string.Empty, 0, 27, 14, 0, 1, 2, 12, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 17, 600f, 100f, 1.5f, 1f, 0.75f, 100, 3, -1, 4);
        }
        if (item_name == "vclrocket")
        {
            return new ShopItem(item_name, "ROCKET", "deagle", 10, 1f, 1f, 1, 1, 156, 0, 60, "Slow", 6, 3, 1, 3, 1, 999999, 999999, 999999, string.Empty, 0, 28, 14, 0, 0, 1, 13, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 20f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 60, 120f, 100f, 1.5f, 1f, 1f, 6, 3, -1, 3);
        }
        // The twenty-first argument is string.Empty for many entries. Where it is filled, as with
        // "m16" here, the text is identical to item_name in every case in the chain.
        if (item_name == "m16")
        {
            return new ShopItem(item_name, "AR 16", "m16", 15000, 1f, 1f, 1, 1, 107, 1, 10, "Fast", 30, 4, 1, 3, 1, 1700, 2000, 800, "m16", 2, 8, 0, 0, 1, 2, 5, 1, 1, 1.5f, -0.505, 0.1835938, -0.1692505, 1.5f, 0.55f, 10f, 70f, 0.7f, 4f, 2f, null, new int[]
            {
                -1,
                0,
                1,
                2
            }, -1, 23, 600f, 100f, 1.5f, 1f, 0.65f, 30, 3, 10, 6);
        }
        if (item_name == "ak47")
        {
            return new ShopItem(item_name, "AR 47", "ak47", 15000, 1f, 1f, 1, 1, 108, 1, 10, "Fast", 30, 4, 1, 3, 1, 1700, 2000, 800, "ak47", 1, 11, 0, 0, 1, 2, 8, 1, 1, 1.5f, -0.4779663, 0.2862091, 0.0, 1.5f, 0.8f, 10f, 70f, 0.75f, 4f, 2f, null, new int[]
            {
                -1,
                0,
                1,
                2
            }, -1, 24, 550f, 100f, 1.3f, 1f, 0.55f, 30, 1, 9, 6);
        }
        if (item_name == "deagle")
        {
            // This entry's key equals the third-argument text that many other entries reuse. A
            // search on that text finds handgun, the armor and vcl entries, arwill, awp and others
            // as well as this one.
            return new ShopItem(item_name, "DEAGLE", "deagle", 15000, 1f, 1f, 1, 1, 100, 0, 10, "Midium", 10, 4, 1, 2, 1, 800, 800, 500, string.Empty, 4, 1, 2, 0, 1, 1, 1, 1, 1, 1.5f, -0.3122863, 0.2100754, 0.0, 1.5f, 1f, 10f, 35f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 40, 130f, 60f, 1.2f, 1f, 1.2f, 10, 3, 0, 6);
        }
        if (item_name == "gl")
        {
            return new ShopItem(item_name, "GLauncher", "gl", 15000, 1f, 1f, 1, 1, 109, 0, 150, "Slow", 2, 4, 10, 0, 1, 1000, 999999, 500, "gl", 7, 9, 8, 0, 0, 1, 6, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 20f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 80, 60f, 100f, 2f, 1f, 1f, 2, 1, -1, 1);
        }
        if (item_name == "sentry")
        {
            return new ShopItem(item_name, "SENTRY GUN", "sentry", 15000, 1f, 1f, 1, 1, 110, 0, 7, "Midium", 50, 4, 1, 0, 1, 1500, 1500, 800, "sentry", 13, 5, 3, 1, 0, -1, 3, 0, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 7, 150f, 100f, 1.5f, 1f, 1f, 50, 3, -1, 6);
        }
        // sniper, m99sniper and awp are the only entries with 35.3f in the trailing float block.
        if (item_name == "sniper")
        {
            return new ShopItem(item_name, "Sniper", "sniper", 15000, 1f, 1f, 1, 1, 111, 0, 100, "Slow", 7, 4, 5, 1, 1, 500, 500, 500, "sniper", 3, 10, 9, 0, 1, 1, 7, 1, 2, 3f, 0.0, 0.0, 0.0, 0f, 0f, 10f, 70f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 60, 35.3f, 180f, 2.5f, 1f, 0.8f, 7, 3, 0, 6);
        }
        if (item_name == "axe")
        {
            return new ShopItem(item_name, "AXE", "axe", 15000, 1f, 1f, 1, 1, 118, 0, 15, "Midium", 1, 1, 2, 0, 0, 2000, 999999, 999999, "axe", 14, 21, 10, 0, 0, -1, 11, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 0f, 10f, 1f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 50, 150f, 2f, 1.5f, 1f, 1f, 1, 3, -1, 6);
        }
        if (item_name == "famas")
        {
            // Every entry in the chain passes 1f, 1f as the fifth and sixth arguments. A
            // difference there would make an entry unlike any other.
            return new ShopItem(item_name, "AR FS", "famas", 15000, 1f, 1f, 1, 1, 148, 1, 10, "Fast", 30, 4, 1, 3, 1, 1200, 1500, 600, "famas", 5, 19, 0, 0, 1, 2, 9, 1, 1, 1.5f, -0.4898605, 0.109, 0.0, 1.5f, 0.5f, 10f, 60f, 0.7f, 4f, 2f, null, new int[]
            {
                -1,
                0,
                1,
                2
            }, -1, 20, 700f, 100f, 1.7f, 1f, 0.8f, 30, 3, 4, 6);
        }
        if (item_name == "p90")
        {
            return new ShopItem(item_name, "SMG 90", "p90", 15000, 1f, 1f, 1, 1, 149, 0, 7, "Fast", 50, 4, 1, 3, 1, 1500, 1500, 700, "p90", 10, 20, 0, 0, 1, 2, 10, 1, 1, 1.5f, -0.3122863, 0.2100754, 0.0, 1.5f, 1.3f, 10f, 40f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 15, 600f, 50f, 1.5f, 1f, 0.9f, 50, 3, 3, 6);
        }
        if (item_name == "arwill")
        {
            return new ShopItem(item_name, "AR WILL", "deagle", 15000, 1f, 1f, 1, 1, 153, 1, 9, "Fast", 30, 4, 1, 3, 1, 1700, 1600, 400, "arwill", 17, 24, 0, 0, 1, 2, 16, 1, 1, 1.5f, -0.52, 0.267, -0.259, 1.5f, 0.4f, 10f, 55f, 0.6f, 4f, 2f, null, new int[]
            {
                -1,
                0,
                1,
                2
            }, -1, 18, 650f, 100f, 1.1f, 1f, 0.8f, 35, 3, 7, 6);
        }
        // g17 passes 10000 as its fourth argument while sitting among entries that pass 15000.
        // Outside the head group, the chain is not sorted by that argument, so an entry's position
        // gives no hint of its value.
        if (item_name == "g17")
        {
            return new ShopItem(item_name, "HG 71", "deagle", 10000, 1f, 1f, 1, 1, 158, 0, 10, "Midium", 10, 4, 1, 2, 1, 800, 800, 500, string.Empty, 4, 30, 2, 0, 1, 0, 20, 1, 1, 1.5f, -0.3122863, 0.2100754, 0.0, 1.5f, 1f, 10f, 30f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 25, 250f, 60f, 1.2f, 1f, 0.8f, 10, 3, 1, 6);
        }
        if (item_name == "uzi")
        {
            return new ShopItem(item_name, "SMG Z", "mp5", 15000, 1f, 1f, 1, 1, 159, 1, 6, "Fast", 30, 4, 1, 3, 1, 1500, 1500, 700, string.Empty, 9, 31, 0, 0, 1, 2, 21, 1, 1, 1.5f, -0.505, 0.1835938, -0.1692505, 1.5f, 1.5f, 10f, 40f, 0.5f, 4f, 2f, null, new int[]
            {
                -1,
                0,
                1,
                2
            }, -1, 15, 600f, 50f, 1.2f, 1f, 1.1f, 45, 3, 5, 6);
        }
        // g36 is the only entry whose int array lacks -1, holding just 0, 1 and 2. It also starts
        // the run of seven entries whose fourth argument is 31500.
        if (item_name == "g36")
        {
            return new ShopItem(item_name, "AR G", "m16", 31500, 1f, 1f, 1, 1, 220, 1, 10, "Fast", 28, 4, 1, 3, 1, 1700, 2000, 800, "g36", 2, 32, 0, 0, 1, 2, 22, 1, 1, 1.5f, -0.505, 0.1835938, -0.1692505, 1.5f, 0.5f, 10f, 55f, 0.65f, 4f, 2f, null, new int[]
            {
                0,
                1,
                2
            }, -1, 25, 600f, 100f, 1.5f, 1f, 0.6f, 30, 3, 6, 6);
        }
        // firegun and titanfire are the only entries whose final argument is 5. Most entries end
        // with 6, and rpg and smaw end with 0.
        if (item_name == "firegun")
        {
            return new ShopItem(item_name, "FIRE GUN", "deagle", 31500, 1f, 1f, 1, 1, 116, 0, 18, "Midium", 50, 4, 6, 3, 1, 2000, 2000, 2000, "firegun", 20, 15, 0, 0, 0, 1, 14, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 1.5f, 10f, 70f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 18, 300f, 100f, 2f, 1f, 1f, 50, 3, 1, 5);
        }
        if (item_name == "minigun")
        {
            return new ShopItem(item_name, "MINIGUN", "minigun", 31500, 1f, 1f, 1, 1, 150, 0, 8, "Fast", 100, 4, 1, 10, 1, 2000, 2000, 1500, "minigun", 15, 22, 0, 0, 1, 2, 12, 1, 0, 0f, 0.0, 0.0, 0.0, 0f, 2f, 10f, 70f, 0.6f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 18, 600f, 90f, 3.5f, 1f, 0.65f, 100, 3, 2, 6);
        }
        if (item_name == "smaw")
        {
            return new ShopItem(item_name, "ROCKET S", "deagle", 31500, 1f, 1f, 1, 1, 151, 0, 400, "Slow", 1, 4, 50, 0, 1, 2000, 999999, 2000, "smaw", 19, 26, 7, 0, 0, 1, 18, 1, 2, 3f, 0.0, 0.0, 0.0, 0f, 0f, 10f, 5f, 0f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 180, 120f, 100f, 1.5f, 1f, 1f, 1, 1, -1, 0);
        }
        if (item_name == "m99sniper")
        {
            return new ShopItem(item_name, "Sniper 99", "deagle", 31500, 1f, 1f, 1, 1, 152, 0, 180, "Slow", 7, 4, 20, 1, 1, 500, 500, 500, "m99sniper", 18, 25, 9, 0, 1, 1, 17, 1, 2, 3f, 0.0, 0.0, 0.0, 0f, 0f, 10f, 70f, 0.5f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 90, 35.3f, 200f, 2.8f, 1f, 0.6f, 7, 3, 1, 6);
        }
        if (item_name == "ar12")
        {
            return new ShopItem(item_name, "AR 12", "deagle", 31500, 1f, 1f, 1, 1, 154, 0, 15, "Fast", 27, 5, 1, 3, 1, 1000, 1500, 700, "ar12", 16, 23, 0, 0, 1, 1, 15, 1, 1, 1.5f, -0.4773645, 0.0946756, -0.1225798, 1.5f, 0.6f, 10f, 70f, 0.75f, 4f, 2f, null, new int[]
            {
                -1
            }, -1, 30, 450f, 100f, 2f, 1f, 1f, 27, 3, 8, 6);
        }
        // awp is the fifty-seventh and last key tested, so a lookup for it makes the same 57
        // string comparisons as a key that matches nothing.
        if (item_name == "awp")
        {
            return new ShopItem(item_name, "SR W", "deagle", 31500, 1f, 1f, 1, 1, 221, 0, 200, "Slow", 7, 4, 20, 1, 1, 500, 500, 500, string.Empty, 18, 33, 9, 0, 1, 1, 23, 1, 2, 3f, 0.0, 0.0, 0.0, 0f, 0f, 10f, 70f, 0.5f, 4f, 2f, "rank_3", new int[]
            {
                -1
            }, -1, 80, 35.3f, 200f, 2.8f, 1f, 0.7f, 7, 3, 2, 6);
        }
        // Reached for any key not listed, including null, empty text and differently cased names.
        // Callers get null instead of an exception, so a result must be checked before use.
        return null;
	}
}
