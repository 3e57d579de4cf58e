/*
 * Displays the "currency_coin" balance in the attached Text, re-reading it every frame so changes
 * show on the next frame.
 */
namespace Soomla.Store
{
  using Soomla;
  using Soomla.Store;
  using UnityEngine;
  using UnityEngine.UI;

  public class ShowGoldAmmount : MonoBehaviour {
    private Text Text;
    private void Start() {
      Text = GetComponent<Text>();
    }
    void Update() {
      Text.text = "" + StoreInventory.GetItemBalance("currency_coin");
    }
  }
}
