using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//обработка настроек

public class OptionsController : MonoBehaviour {

	// Update is called once per frame
	void Update () {}
}
