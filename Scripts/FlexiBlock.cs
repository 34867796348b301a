/// <summary>
/// A plain data record for one block type: id, hit points, an unbreakable flag, several flags
/// stored as ints, a shape, six numbered h/v pairs and one edit h/v pair. The constructor copies
/// each argument into the field of the same name, so callers must pass all 23 values in declaration
/// order.
/// </summary>
public class FlexiBlock
{
	public FlexiBlock(int p_block_id, int p_hp, int p_is_unbreakable, int p_h0, int p_v0, int p_h1, int p_v1, int p_h2, int p_v2, int p_h3, int p_v3, int p_h4, int p_v4, int p_h5, int p_v5, int p_edit_h0, int p_edit_v0, int p_is_weapon, int p_is_translate, int p_is_rotatable, int p_is_object, int p_is_real_obj, int p_shape)
	{
		this.block_id = p_block_id;
		this.hp = p_hp;
		this.is_unbreakable = p_is_unbreakable;
		this.h0 = p_h0;
		this.v0 = p_v0;
		this.h1 = p_h1;
		this.v1 = p_v1;
		this.h2 = p_h2;
		this.v2 = p_v2;
		this.h3 = p_h3;
		this.v3 = p_v3;
		this.h4 = p_h4;
		this.v4 = p_v4;
		this.h5 = p_h5;
		this.v5 = p_v5;
		this.edit_h0 = p_edit_h0;
		this.edit_v0 = p_edit_v0;
		this.is_weapon = p_is_weapon;
		this.is_translate = p_is_translate;
		this.is_rotatable = p_is_rotatable;
		this.is_object = p_is_object;
		this.is_real_obj = p_is_real_obj;
		this.shape = p_shape;
	}
	
	public int block_id;
	public int hp;
	//BLOCK_HP_TYPE__UNBREAKABLE == hp のやつは is_unbreakable = 1 に統一
	public int is_unbreakable;
	public int h0;
	public int v0;
	public int h1;
	public int v1;
	public int h2;
	public int v2;
	public int h3;
	public int v3;
	public int h4;
	public int v4;
	public int h5;
	public int v5;
	public int edit_h0;
	public int edit_v0;
	public int is_weapon;
	public int is_translate;
	public int is_rotatable;
	public int is_object;
	public int is_real_obj;
	public int shape;
}
