/*
 * Logs a single analytics event the first time this runs on a device, using the "shop_opened"
 * PlayerPrefs flag (0 not sent, 1 sent) to suppress repeats.
 */
using UnityEngine;

public class ShopHasBeenOpened : MonoBehaviour {

  public GoogleAnalyticsV3 anal;

  public void CheckIfFirstTimeOpened() {
    if (!PlayerPrefs.HasKey("shop_opened")) {
      PlayerPrefs.SetInt("shop_opened", 0);
    }

    if (PlayerPrefs.GetInt("shop_opened") == 0)
    {
      PlayerPrefs.SetInt("shop_opened", 1);

      string category = "Shop";
      string action   = "Shop opened";
      string label    = "Player clicked shop button";
      int value       = 1;
      anal.LogEvent(category, action, label, value);
    }
  }
}
