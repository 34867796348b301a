// Stand-in of Unity IAP (UnityEngine.Purchasing): ProductType. Not the package.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}
}
