/*
 * Store error codes. Item errors start at 20, and 21, 23 and 24 have no name. Apple receipt errors
 * continue straight on from 31 to 37, and Google receipt errors run from 51 to 57.
 */
namespace StoreModule
{
	internal enum StoreError
	{
		Error_Item_Not_Found = 20,
		Error_ReceptKey = 22,
		Error_Item_Parameter = 25,
		Error_Item_Request,
		Error_Item_Count,
		Error_Item_Result,
		Error_Item_Max_Count,
		Error_Item_System,
		
		Error_AppleReturnsNull,
		Error_AppleStatusNotZero,
		Error_AppleError,
		Error_AppleAlreadyGiveItem,
		Error_AppleNotFoundBillingCode,
		Error_AppleNotFoundPackageData,
		Error_AppleMissMatchProductID,

		Error_GoogleNotVerifyReceipt = 51,
		Error_GoogleFailedParse,
		Error_GoogleStatusNotZero,
		Error_GoogleExistsOrderID,
		Error_GoogleNotFoundBillingCode,
		Error_GoogleNotFoundPackageData,
		Error_GoogleMissMatchProductID,
	}
}
