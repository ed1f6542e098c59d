// Stand-in for Prime31's Android plug-ins: Google Play billing (GoogleIAB) and the photo gallery
// (EtceteraAndroid). There is no store and no device: billing reports itself supported and answers
// every purchase unpaid; only test code may set paid.
using System;

public static class GoogleIAB
{
	public static event Action billingSupportedEvent;

	public static event Action<string> purchaseSucceededEvent;

	public static bool paid;

	public static void init(string publicKey)
	{
		Console.WriteLine("[billing] init");
		if (billingSupportedEvent != null)
		{
			billingSupportedEvent();
		}
	}

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("[billing] purchase " + sku + ": " + (paid ? "paid" : "unpaid"));
		if (paid && purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(sku);
		}
	}
}

public static class EtceteraAndroid
{
	public static void saveImageToGallery(string path, string title)
	{
		Console.WriteLine("[gallery] " + title + " " + path);
	}
}
