// Stand-in for the SMS billing SDK, which can't be had here. No message is ever sent, so it answers
// unpaid: a point that was charged answers 2 (failed), one not yet charged -1 (no result). Only a
// test's own call to setPaid marks a charged point paid (1); nothing in the game calls it.
using System.Collections.Generic;

public class PaymentSDK
{
	public static readonly PaymentSDK getInstance = new PaymentSDK();
	Dictionary<int, int> results = new Dictionary<int, int>();

	public void doCharge(int point)
	{
		results[point] = 2;
	}

	public int getResult(int point)
	{
		int result;
		return results.TryGetValue(point, out result) ? result : -1;
	}

	public void setPaid(int point)
	{
		results[point] = 1;
	}
}
