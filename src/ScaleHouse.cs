/*
 * Zooms this UI element between scale 1 and 1.3 as a three-state machine stepped in FixedUpdate.
 * ChangeState sets the state from a string, and the ZoomOut button it enables switches to
 * shrinking. Growing ends by showing LevelTree and hiding ZoomIn. Shrinking first hides LevelTree,
 * then ends by showing ZoomIn again. While the FixedScroll on ScrollView reports scrolling, ZoomIn
 * is disabled and nothing scales.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScaleHouse : MonoBehaviour {
    private RectTransform rct;
    public enum ScaleStatus {
        Idle,
        Increasing,
        Decreasing
    }
    public ScaleStatus scaleStatus ;
    public Button ZoomIn;
    public Button ZoomOut;
    /// <summary>
    /// Sets the direction of growth. Scaled by timeMultiplier, x and y change by 0.44 per second,
    /// so going from 1 to 1.3 takes about 0.68 s.
    /// </summary>
    Vector3 scaleInc = new Vector3 (1,1);
    float scaleTo = 1.3f;
    public float timeMultiplier = 0.44f;
    public GameObject ScrollView;
    public GameObject LevelTree;

    // Use this for initialization
    void Start () {
        LevelTree.SetActive (false);
        scaleStatus = ScaleStatus.Idle;
        rct = GetComponent<RectTransform> ();
    }

    public void ChangeState (string arg) {
        // Any string other than the three state names leaves the state unchanged.
        if (arg == "Idle") {
            scaleStatus = ScaleStatus.Idle;
        }
        if (arg == "Increasing") {
            scaleStatus = ScaleStatus.Increasing;
            ZoomOut.gameObject.SetActive (true);
            ZoomOut.onClick.AddListener (delegate {
                gameObject.GetComponent<ScaleHouse> ().scaleStatus = ScaleStatus.Decreasing;
            });
        }
        if (arg == "Decreasing") {
            scaleStatus = ScaleStatus.Decreasing;
        }
    }

    void FixedUpdate () {
        if (ScrollView.GetComponent<FixedScroll> ().isScrolling == false) {
            if (ZoomIn.enabled == false) {
                ZoomIn.enabled = true;
            }
            if (scaleStatus == ScaleStatus.Increasing) {
                // The last step can pass 1.3, so the scale is set to exactly scaleTo before
                // stopping.
                if (rct.localScale.x >= scaleTo) {
                    GetComponent<RectTransform> ().localScale = new Vector3 (scaleTo, scaleTo);
                    scaleStatus = ScaleStatus.Idle;
                    LevelTree.SetActive (true);
                    ZoomIn.gameObject.SetActive (false);
                }
                else {
                    // Inside FixedUpdate, Time.deltaTime returns the fixed step; at 0.02 s each
                    // step adds 0.0088.
                    GetComponent<RectTransform> ().localScale += scaleInc * Time.deltaTime * timeMultiplier;
                }
            }
            if (scaleStatus == ScaleStatus.Decreasing) {
                if (LevelTree.activeSelf == true) {
                    LevelTree.SetActive (false);
                }
                if (rct.localScale.x <= 1.0f) {
                    GetComponent<RectTransform> ().localScale = new Vector3 (1, 1);
                    scaleStatus = ScaleStatus.Idle;
                    ZoomIn.gameObject.SetActive (true);
                }
                else {
                    GetComponent<RectTransform> ().localScale -= scaleInc * Time.deltaTime * timeMultiplier;
                }
            }
        }
        if (ScrollView.GetComponent<FixedScroll> ().isScrolling == true) {
            ZoomIn.enabled = false;
        }
    }
}
