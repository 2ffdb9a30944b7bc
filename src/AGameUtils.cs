using UnityEngine;

public class AGameUtils {

	// Opens the store's page of the publisher's apps.
	public static void moreAppsLink () {
		Application.OpenURL ("market://search?q=pub:" + Application.companyName);
	}
}
