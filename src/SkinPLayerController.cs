/*
 * Shows a ten-slot skin shop and applies the chosen skin texture to the player mesh, keeping
 * ownership, the selected skin and the money balance in PlayerPrefs. Paint fills the slots, and
 * BuySkin, called from a slot button, buys or selects a skin and then repaints.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinPLayerController : MonoBehaviour {

	public Texture2D[] skinsView;
	public Texture2D[] skins;
	public int[] prices;

	private int skinIndex;



	[SerializeField]
	private GameObject imageContainer;
	[SerializeField]
	private GameObject money;
	[SerializeField]
	private GameObject player;

	// Use this for initialization
	void Start () {
		skinIndex = PlayerPrefs.GetInt("currentskin");
		Paint();
	}

	void Paint()
	{
        // Needs at least ten children, skinsView entries and prices. Each button is renamed to its
        // index so that BuySkin can parse it back.
        for (int i = 0; i < 10; i++)
		{
			imageContainer.transform.GetChild(i).GetComponent<RawImage>().texture = skinsView[i];
			imageContainer.transform.GetChild(i).transform.GetChild(0).gameObject.name = i.ToString();
			if (PlayerPrefs.GetInt(i.ToString ()) == 0)
				imageContainer.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = prices[i].ToString ();
			else
				imageContainer.transform.GetChild(i).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "USE";
		}
		player.GetComponent<MeshRenderer>().material.SetTexture("_MainTex",skins[skinIndex]);

	}

	public void BuySkin(GameObject button)
	{
		skinIndex = int.Parse (button.name);
		// The key equal to the index holds ownership, with 0 meaning not bought. Example: with 500
		// money, a price of 300 leaves 200. If money is short, skinIndex still changes, so the
		// preview shows the skin while currentskin stays as it was.
		if (PlayerPrefs.GetInt(skinIndex.ToString ()) == 0)
		{
			if (PlayerPrefs.GetInt("TotalMoney") >= prices [skinIndex]) 
			{
				PlayerPrefs.SetInt ("TotalMoney", PlayerPrefs.GetInt ("TotalMoney") - prices [skinIndex]);
				PlayerPrefs.SetInt (skinIndex.ToString (), 1);
				PlayerPrefs.SetInt ("currentskin", skinIndex);
			}
		}
		else PlayerPrefs.SetInt("currentskin", skinIndex);
		money.GetComponent<Text>().text = PlayerPrefs.GetInt ("TotalMoney").ToString ();
		player.GetComponent<MeshRenderer>().material.SetTexture("_MainTex",skins[skinIndex]);
		Paint();
	}

}
