/*
 * Hooks eight buttons to OnSelectClick with fixed indices 0 to 7, and InitName sets fixed text on
 * each button. arrSelect needs at least eight entries, or Awake throws.
 */
using ArabicSupport;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DemoLobbyEnter : MonoBehaviour {

    /// <summary>
    /// Eight entries, one for each index passed by the button listeners.
    /// </summary>
    private   string[] arrName = new[] { "img_0", "img_1", "img_2", "img_3", "img_4", "img_5", "img_6", "Demo"};
    public Button[] arrSelect;

	void Awake ()
    {
	    // Each lambda captures a literal index, so every button always reports its own slot.
	    arrSelect[0].onClick.AddListener(() => OnSelectClick(0));
        arrSelect[1].onClick.AddListener(() => OnSelectClick(1));
        arrSelect[2].onClick.AddListener(() => OnSelectClick(2));
        arrSelect[3].onClick.AddListener(() => OnSelectClick(3));
        arrSelect[4].onClick.AddListener(() => OnSelectClick(4));
        arrSelect[5].onClick.AddListener(() => OnSelectClick(5));
        arrSelect[6].onClick.AddListener(() => OnSelectClick(6));
        arrSelect[7].onClick.AddListener(() => OnSelectClick(7));
	}
    private void OnSelectClick(int idx)
    {
        
    }

    private void InitName()
    {
        // Writes to the first Text found under each button, so every button needs a Text child.
        arrSelect[0].GetComponentInChildren<Text>().text = "浮世绘";
        arrSelect[1].GetComponentInChildren<Text>().text = "梦幻森林";
        arrSelect[2].GetComponentInChildren<Text>().text = "麋鹿";
        arrSelect[3].GetComponentInChildren<Text>().text = "红袍女巫";
        arrSelect[4].GetComponentInChildren<Text>().text = "主子";
        arrSelect[5].GetComponentInChildren<Text>().text = "兔子";
        arrSelect[6].GetComponentInChildren<Text>().text = "假正经";
        arrSelect[7].GetComponentInChildren<Text>().text = "雷劫";
        

    }
}
