// Stand-in for the store billing plug-in (PurchaseManager): a store that never takes money.
using System;

public static class PurchaseManager
{
	public const int PURCHASE_STATUS_IDLE = 0;
	public const int PURCHASE_STATUS_START = 1;
	public const int PURCHASE_STATUS_SUCCESS = 2;
	public const int PURCHASE_STATUS_ERROR = 3;

	// Test hook only: set by a test's own code to make the NEXT request answer paid; consumed by it.
	// Nothing else (start-up, settings, environment, host commands) may set it.
	public static bool answerPaidOnceForTest;

	static int status = PURCHASE_STATUS_IDLE;
	static int item;

	// The stand-in store answers at once: unpaid (ERROR), unless a test asked for one paid answer.
	public static void startPurchaseRequest(int itemIndex)
	{
		item = itemIndex;
		bool paid = answerPaidOnceForTest;
		answerPaidOnceForTest = false;
		status = paid ? PURCHASE_STATUS_SUCCESS : PURCHASE_STATUS_ERROR;
		Console.WriteLine("store: item " + itemIndex + (paid ? " paid (test)" : " not paid"));
	}

	public static int checkPurchaseStatus()
	{
		return status;
	}

	public static int checkPurchaseItem()
	{
		return item;
	}

	public static void finishPurchase()
	{
		status = PURCHASE_STATUS_IDLE;
	}
}
