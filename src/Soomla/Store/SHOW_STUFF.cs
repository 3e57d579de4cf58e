/*
 * Shows the balance of the good named item_id plus "_good" in the attached Text, re-reading it
 * every frame.
 */
namespace Soomla.Store
{
  using Soomla;
  using Soomla.Store;
  using UnityEngine;
  using UnityEngine.UI;

  public class SHOW_STUFF : MonoBehaviour {

    public string item_id;

    private Text Text;
    private void Start() {
      Text = GetComponent<Text>();
    }
    void Update() {
      Text.text = "" + StoreInventory.GetItemBalance(item_id + "_good");
    }
  }
}
