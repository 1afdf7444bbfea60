/*
 * Enums for transaction error codes numbered 0 to 8 and the four purchase states.
 */
using UnityEngine;

public enum IOSTransactionErrorCode {
	
	SKErrorUnknown = 0,				
	SKErrorClientInvalid   			= 1,						
	SKErrorPaymentCancelled			= 2,						
	SKErrorPaymentInvalid				 	= 3,						
	SKErrorPaymentNotAllowed			= 4,						
	SKErrorStoreProductNotAvailable		= 5,						
	SKErrorPaymentNoPurchasesToRestore	= 6,
	SKErrorPaymentServiceNotInitialized	= 7,
	SKErrorNone							= 8
}


public enum InAppPurchaseState 
{
	Purchased,
	Failed,
	Deferred,
	Restored
}
