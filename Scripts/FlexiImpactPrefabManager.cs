// The game's FlexiImpactPrefabManager: the store types, as the icon ids ShopItemData gives heads and cloaks.
public static class FlexiImpactPrefabManager {
	public const int STORE_TYPE_HEAD = 1;
	public const int STORE_TYPE_CLOACK = 2;
}
